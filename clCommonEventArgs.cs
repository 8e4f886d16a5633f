/*
 * Event arguments that carry one integer, set by the constructor and read or changed through X1.
 */
using System;

namespace elraTro
{
    public class clCommonEventArgs : System.EventArgs
    {

        private int X;
        public clCommonEventArgs(int Y)
        {
            X = Y;
        }
        public int X1 {
            get { return X; }
            set { X = value; }
        }
    }
}
