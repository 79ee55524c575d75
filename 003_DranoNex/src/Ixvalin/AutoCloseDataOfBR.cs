/*
 * Holds an auto-close color and a seconds value stored as a string.
 */
namespace Ixvalin
{
    public class AutoCloseDataOfBR
    {
        public ColorOfAutoCloseInBR color
        {
            get;
            set;
        }
        public string seconds
        {
            get;
            set;
        }
    }
}
