/*
 * Holds report print settings: a list of paragraphs, an image folder, image file names, footer
 * text with a footer flag, and Wimg.
 */
using System.Collections.Generic;

namespace elraTro
{
    public class clStampa
    {
        public int numero;

        public List<string> paragrafi = new List<string>();

        public string dirImg = "";

        public string ImgProspettiva = "prospettiva.bmp";

        public string footer = "Meccanismi 1.0";

        public bool Footer_pages = true;

        public string ImgSchema = "schema.bmp";

        public string ImgVerifiche = "verifica.bmp";

        public string ImgSpettri = "spettri.bmp";

        public string ImgVolte = "volta.bmp";

        public int Wimg = 580;
        
    }
}
