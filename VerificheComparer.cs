/*
 * Orders clVerifica objects by ascending Hpci so that lists of checks can be sorted.
 */
using System.Collections.Generic;

namespace elraTro
{
    public class VerificheComparer : System.Collections.Generic.IComparer<clVerifica>
    {
        

        public int Compare(clVerifica x, clVerifica y)
        {
            // Nulls sort first. Two nulls are equal, and a null x comes before any non-null y. For
            // example, Hpci 2.0 against 3.5 returns -1.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                return -1;
            }
            
            if (y == null)
            {
                return 1;
            }

            if (x.Hpci > y.Hpci)
                return 1;
            else if (x.Hpci < y.Hpci)
                return -1;
            else if (x.Hpci == y.Hpci)
                return 0;
            return 0;
        }
    }
}
