/*
 * Marked serializable and holds one clSolaio created at construction.
 */
using System;

namespace elraTro
{
    [Serializable]
    public class clsolaio_main
    {
        private clSolaio sol = new clSolaio();
    }
}
