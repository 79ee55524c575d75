/*
 * Timeout filter that blocks the start of a navigation whose URI is not in SupprotUriList. It also
 * blocks the stop of any navigation whose id was not recorded as allowed when it started. Only
 * OnShouldBlockStart records ids, so for a given id the start check must run before the stop
 * check.
 */
using RoomsHost.UserControls.WebView;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Generic;

namespace RoomsHost.UserControls.WebView.Filter
{
    public class UriFilter4Timeout : BaseWebviewTimeoutFilter
    {
        public List<Uri> SupprotUriList { get; private set; } = new List<Uri>();
        /// <summary>
        /// Ids of navigations whose start matched the list. Every allowed start adds one,
        /// duplicates included, and nothing in this class removes them; ClearSupportedUri leaves
        /// them in place.
        /// </summary>
        private List<int> allowNavigationId = new List<int>(); 

        public UriFilter4Timeout()
        {
        }

        public void AddSupportedUri(Uri uri)
        {
            if (CheckUri(uri))
            {
                return;
            }
            SupprotUriList.Add(uri);
        }

        public void AddSupportedUri(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }
            var validUrl = Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var uri);
            if (!validUrl || uri == null)
            {
                return;
            }
            AddSupportedUri(uri);
        }

        public void RemoveSupportedUri(Uri uri)
        {
            if (!CheckUri(uri))
            {
                return;
            }
            SupprotUriList.Remove(uri);
        }

        public void ClearSupportedUri()
        {
            SupprotUriList.Clear();
        }

        private bool CheckUri(Uri uri)
        {
            return SupprotUriList.Contains(uri);
        }

        protected override bool OnShouldBlockStart(int navigationId, Uri uri)
        {
            // An empty list allows every start but records no id. The later stop check for that id
            // therefore still returns true.
            if (uri == null || SupprotUriList.Count == 0)
            {
                return false;
            }
            if (CheckUri(uri))
            {
                allowNavigationId.Add(navigationId);
                return false;
            }
            return true;
        }

        protected override bool OnShouldBlockStop(int navigationId)
        {
            if (allowNavigationId.Contains(navigationId))
            {
                return false;
            }
            return true;
        }
    }
}
