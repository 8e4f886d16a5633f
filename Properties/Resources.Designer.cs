// Strongly-typed access to the images the main window's designer reads (Properties/Resources.resx).
namespace elraTro.Properties {
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("elraTro.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap ProspSchema_h24 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ProspSchema_h24", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap Vevus_48 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Vevus_48", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap albero_quote_02_48 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("albero_quote_02_48", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap cds_ico_rid {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cds_ico_rid", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap cdscds {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cdscds", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap muratura_arch_48 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("muratura_arch_48", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap solaio_03_h20 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("solaio_03_h20", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap solaio_eta_parall_2 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("solaio_eta_parall_2", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap strPF_1Piano_48 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("strPF_1Piano_48", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap strPF_3Piano_48 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("strPF_3Piano_48", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap vista_pianta_48_2 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vista_pianta_48_2", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap vista_pianta_48_w {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("vista_pianta_48_w", resourceCulture))); }
        }
    }
}
