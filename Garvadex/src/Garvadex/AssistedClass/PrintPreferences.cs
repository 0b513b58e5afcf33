/*
 * Holds four print flags for receipts and reports, set either together through the constructor or
 * one by one through the public setters. ToString renders them as text and lists all four only
 * when large font is off.
 */
namespace Garvadex.AssistedClass
{
    public class PrintPreferences
    {
        private bool _LargeFont;
        private bool _Collection;
        private bool _FullSessionReport;
        private bool _PrintTaxes;

        /// <summary>
        /// Печать чека крупным шрифтом
        /// </summary>
        public bool LargeFont
        {
            get
            {
                return _LargeFont;
            }
            set
            {
                _LargeFont = value;
            }
        }

        /// <summary>
        /// Печать слипшегося чека
        /// </summary>
        public bool Collection
        {
            get
            {
                return _Collection;
            }
            set
            {
                _Collection = value;
            }
        }

        /// <summary>
        /// Печать отчетов с гашением
        /// </summary>
        public bool FullSessionReport
        {
            get
            {
                return _FullSessionReport;
            }
            set
            {
                _FullSessionReport = value;
            }
        }

        public bool PrintTaxes
        {
            get { return _PrintTaxes; }
            set { _PrintTaxes = value; }
        }

        /// <summary>
        /// Defaults: large font on and all other options off, so ToString of a default instance
        /// yields just "LargeFont=true".
        /// </summary>
        public PrintPreferences()
        {
            LargeFont = true;
            Collection = false;
            FullSessionReport = false;
            PrintTaxes = false;
        }

        /// <param name="LargeFont">Печать чека крупным шрифтом</param>
        /// <param name="Collection">Печать слипшегося чека</param>
        /// <param name="FullSessionReport">Печать отчетов с гашением</param>
        /// <param name="PrintTaxes">Печать суммы налогов</param>
        public PrintPreferences(bool LargeFont, bool Collection, bool FullSessionReport, bool PrintTaxes)
        {
            this.LargeFont = LargeFont;
            this.Collection = Collection;
            this.FullSessionReport = FullSessionReport;
            this.PrintTaxes = PrintTaxes;
        }

        /// <summary>
        /// When LargeFont is true, the other three flags are not shown whatever their values.
        /// Otherwise each flag appears on its own line as name=true or name=false, separated by
        /// CRLF with no trailing break. Example: LargeFont false and PrintTaxes true give four
        /// lines, the last being "PrintTaxes=true".
        /// </summary>
        public override string ToString()
        {
            if (!LargeFont)
                return "LargeFont=false" + "\r\n" + "Collection=" + ((Collection) ? "true" : "false") + "\r\n"
                    +
                    "FullSessionReport=" + ((FullSessionReport) ? "true" : "false") + "\r\n" + "PrintTaxes=" + ((PrintTaxes) ? "true" : "false");
            return "LargeFont=true";
        }
    }
}
