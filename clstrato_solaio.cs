/*
 * Holds one slab layer (numero, descrizione, pspec and h) and converts it to and from a strato XML
 * element. Its layout matches what clSolaio.xml_write writes inline, and clSolaio.xml_read passes
 * each strato's OuterXml to xml_read here.
 */
namespace elraTro
{
    public class clstrato_solaio
    {
        public int numero;
        public string descrizione;
        public double pspec;
        public double h;


        /// <summary>
        /// descrizione is escaped with SecurityElement.Escape, and numbers use ToString in the
        /// current culture.
        /// </summary>
        public string xml_write()
        {
            string results = "";

            //strato
            results = "<strato numero='" + this.numero.ToString() + "'>";

            //numero
            results = results + "<numero>" + this.numero.ToString() + "</numero>";
            //descrizione
            results = results + "<descrizione>" + System.Security.SecurityElement.Escape(this.descrizione) + "</descrizione>";
            //pspec
            results = results + "<pspec>" + this.pspec.ToString() + "</pspec>";
            //h
            results = results + "<h>" + this.h.ToString() + "</h>";
            

            //chiusura strato
            results = results + "</strato>";


            return results;
        }

        /// <summary>
        /// Unlike clSolaio.xml_read, this adds no root. The string must be a single strato element
        /// with numero, descrizione, pspec and h children, or InnerText on a missing node throws
        /// NullReferenceException.
        /// </summary>
        public void xml_read(string xml)
        {
            System.Xml.XmlDocument myXml = new System.Xml.XmlDocument();

            myXml.LoadXml(xml);

            //riprendo il nodo più alto (per evitare che...non usassi il verbo correttamente...).
            System.Xml.XmlNode myOtherXml;
            myOtherXml = myXml.FirstChild;

            this.numero = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("numero").InnerText);

            //descrizione
            this.descrizione = myOtherXml.SelectSingleNode("descrizione").InnerText;
            //pspec
            this.pspec = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("pspec").InnerText)); ;
            //h
            this.h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("h").InnerText));


        }

    }
}
