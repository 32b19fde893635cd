/*
 * Compares the sum and date of an existing document with those of a new one and lets the user
 * choose to overwrite, insert a new one, or write nothing. NaplnTexty fills the four edit fields,
 * paints differing pairs red and lists the differences. It also presets the radio choice. btnOK
 * turns the selected radio into E_RET, btnNavrat sets "NAVRAT", and both end the dialog.
 */
using System.Runtime.CompilerServices;
using VO;
using XSharp;
using XSharp.Internal;
using static Global.Functions;

namespace TALMELOR
{
    public partial class DialogZapisDoDokladov : VO.DialogWindow
    {
        protected VO.RadioButton oCCRadioPrepis;
        protected VO.RadioButton oCCRadioNovy;
        protected VO.RadioButton oCCRadioBezZapisu;
        protected VO.PushButton oCCbtnOK;
        protected VO.FixedText oDCFixedText2;
        protected VO.FixedText oDCFixedText3;
        protected VO.FixedText oDCFixedText4;
        protected VO.FixedText oDCFixedText5;
        protected VO.SingleLineEdit oDCExistSuma;
        protected VO.SingleLineEdit oDCNovaSuma;
        protected VO.SingleLineEdit oDCNovyDatum;
        protected VO.SingleLineEdit oDCExistDatum;
        protected VO.PushButton oCCbtnNavrat;
        protected VO.FixedText oDCrozdiel;


        /// <summary>
        /// Read by the caller after the dialog ends: UPDATE, INSERT, BEZZAPISU or NAVRAT.
        /// </summary>
        public string E_RET;

        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnNavrat(params __Usual[] p)
        {

            E_RET = "NAVRAT";
            this.EndDialog();

            return this;
        }
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnOK(params __Usual[] p)
        {
            // NaplnTexty always leaves one radio checked, so one of these branches sets E_RET.
            if (oCCRadioPrepis.Value)
            {
                E_RET = "UPDATE";

            }
            else if (oCCRadioNovy.Value)
            {
                E_RET = "INSERT";
            }
            else if (oCCRadioBezZapisu.Value)
            {
                E_RET = "BEZZAPISU";

            }
            this.EndDialog();
            return this;
        }

        /// <summary>
        /// Overwrite is preselected. When both pairs match, overwrite and new are disabled and
        /// no-write is selected, leaving it as the only choice.
        /// </summary>
        [ClipperCallingConvention(new string[] { "pExistSuma", "pExistDatum", "pNewSuma", "pNewDatum" })]
        public virtual __Usual NaplnTexty(params __Usual[] p)
        {

            __Usual pExistSuma = p == null || p.Length < 1 ? __Usual._NIL : p[0];
            __Usual pExistDatum = p == null || p.Length < 2 ? __Usual._NIL : p[1];
            __Usual pNewSuma = p == null || p.Length < 3 ? __Usual._NIL : p[2];
            __Usual pNewDatum = p == null || p.Length < 4 ? __Usual._NIL : p[3];


            var lJasno = true;


            oCCRadioPrepis.Value = true;
            oDCrozdiel.Value = "";

            oDCExistSuma.Value = pExistSuma;
            oDCNovaSuma.Value = pNewSuma;


            // Each mismatch paints both fields red, clears lJasno and adds one line to oDCrozdiel.
            // With both sum and date different, the label shows two lines and overwrite stays
            // selected.
            if (__Usual.__InexactNotEquals(pExistSuma, pNewSuma))
            {
                oDCExistSuma.Background = oRED_BACK;
                oDCNovaSuma.Background = oRED_BACK;
                lJasno = false;
                oDCrozdiel.Value += "Suma existujúceho a nového dokladu nie sú rovnaké\r\n";
            }



            oDCExistDatum.Value = pExistDatum;
            oDCNovyDatum.Value = pNewDatum;


            if (__Usual.__InexactNotEquals(pExistDatum, pNewDatum))
            {
                oDCExistDatum.Background = oRED_BACK;
                oDCNovyDatum.Background = oRED_BACK;
                lJasno = false;
                oDCrozdiel.Value += "Dátum existujúceho a nového dokladu nie je rovnaký\r\n";
            }


            if (lJasno)
            {
                oCCRadioPrepis.Value = false;
                oCCRadioPrepis.Disable();
                oCCRadioNovy.Disable();
                oCCRadioBezZapisu.Value = true;
                oDCrozdiel.Value += "Údaje existujúceho a nového dokladu sú rovnaké\r\n";
            }

            return this;
        }
    }

}
