/*
 * Declares a brand model. It exposes resource paths, names and links keyed by a locale code,
 * meeting and account brand ids, and one-byte bool capability checks, plus an argument-less event
 * for brand UI resource path changes.
 */
using System.Runtime.InteropServices;

namespace Ixvalin.Controllers;

public interface IDynamicBrandController : IModel
{
    public delegate void OnBrandUiResourcePathChangeDelegate();
    event OnBrandUiResourcePathChangeDelegate? OnBrandUiResourcePathChange;

    string getDebrandResourcePath();
    string getBrandUiResourcePath();
    string getMeetingName(string localCode);
    string getBrandName(string localCode);
    string getPrivacyNoticeLink();
    string getTermOfServiceLink(string localCode);
    string getMeetingBrandId();
    string getAccountBrandId();

    /// <summary>
    /// Takes any brand id, so it can test ids other than those returned by the two brand id
    /// getters.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    bool isRcBrand(string brandId);
    [return: MarshalAs(UnmanagedType.U1)]
    bool isSupportFeedback();
    [return: MarshalAs(UnmanagedType.U1)]
    bool isBizAccount();

    void initialize();
    void clean();
    void setDelegate(IDynamicBrandControllerDelegate @delegate);
}
