/*
 * Four windows for showing text and progress: InfoPanel shows a caption and editable text, and
 * records in InfoPanel_OK which of its two closing buttons ended it. ProgressOkno and ProgresOkno
 * each drive a progress bar whose range runs from 1 to a count. RtfHelp loads a file into a rich
 * edit control. Callers fill a window through Napln, NastavRange or NastavCaption before showing
 * it, then move the bar with NastavPocet. Each of these setters reads missing arguments as NIL and
 * returns the window, so calls can be chained.
 */
using System;
using XSharp;
using VO;

namespace Utilities
{
    public partial class InfoPanel : DialogWindow
    {
        protected MultiLineEdit oDCMultiLineEdit1;
        protected PushButton oCCbtnOK;
        protected PushButton oCCbtnHelp;
        protected PushButton oCCbtnZobrazCezWrite;
        protected PushButton oCCbtnNavrat;
        /// <summary>
        /// Set to true by btnOK and to false by btnNavrat just before the dialog ends, so the
        /// caller reads it after the dialog returns; it stays false until either button is pressed.
        /// </summary>
        public bool InfoPanel_OK;

        /// <summary>
        /// Builds a fixed help text one line at a time with CRLF breaks and hands a title plus that
        /// text to Functions.OZT; the dialog itself stays open.
        /// </summary>
        public virtual __Usual btnHelp(params __Usual[] args)
        {
            string cHlasenie = "";
            cHlasenie = "\r\n";
            cHlasenie = cHlasenie + "----------------------------------\r\n";
            cHlasenie = cHlasenie + "GHttp_OPBK \r\n";
            cHlasenie = cHlasenie + "            1.Paramsamo  \r\n";
            cHlasenie = cHlasenie + "            2.Samoneur/Paramsam IRSP_URL - ak existuje prepíše  \r\n";
            cHlasenie = cHlasenie + "            3.dap.ini - OPBK_Http=http://...; -ak existuje - prepíše \r\n";
            cHlasenie = cHlasenie + "\r\n";

            Functions.OZT(new __Usual[] { "Help pre InfoPanel", cHlasenie });

            return this;
        }

        public virtual __Usual btnNavrat(params __Usual[] args)
        {
            InfoPanel_OK = false;
            EndDialog();
            return this;
        }

        public virtual __Usual btnOK(params __Usual[] args)
        {
            InfoPanel_OK = true;
            EndDialog();
            return this;
        }

        public virtual __Usual btnZobrazCezWrite(params __Usual[] args)
        {
            // Sends the edit control's current value, so any changes the user typed after Napln
            // filled it are included.
            Functions.ZobrazCezWrite(new __Usual[] { oDCMultiLineEdit1.Value });
            return this;
        }

        /// <summary>
        /// The first argument becomes the window caption and the second becomes the text of the
        /// multi-line edit; a missing argument sets NIL.
        /// </summary>
        public virtual __Usual Napln(params __Usual[] args)
        {
            __Usual pCaption = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pMultiEdit = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
            this.Caption = pCaption;
            oDCMultiLineEdit1.Value = pMultiEdit;
            return this;
        }
    }

    public partial class ProgressOkno : DialogWindow
    {
        protected ProgressBar oDCProgressBar1;
        protected PushButton oCCPushButton1;

        /// <summary>
        /// Like AnimationStart and ButtonDoubleClick below, it only forwards the first argument to
        /// the base handler and returns NIL instead of the window.
        /// </summary>
        public override __Usual Activate(params __Usual[] args)
        {
            __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            base.Activate(oEvent);
            return __Usual._NIL;
        }

        public override __Usual AnimationStart(params __Usual[] args)
        {
            __Usual oControlNotifyEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            base.AnimationStart(oControlNotifyEvent);
            return __Usual._NIL;
        }

        public override __Usual ButtonDoubleClick(params __Usual[] args)
        {
            __Usual oControlEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            base.ButtonDoubleClick(oControlEvent);
            return __Usual._NIL;
        }

        public virtual __Usual NastavCaption(params __Usual[] args)
        {
            __Usual pcaption = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            this.Caption = pcaption;
            return this;
        }

        public virtual __Usual NastavPocet(params __Usual[] args)
        {
            __Usual pocet = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            // The position is taken as given, with no clamping, and is shown against the bounds
            // last set by NastavRange.
            oDCProgressBar1.Position = pocet;
            return this;
        }

        public virtual __Usual NastavRange(params __Usual[] args)
        {
            // The bar runs from 1 to pocet, so with pocet 50 a later NastavPocet(25) fills roughly
            // half of it; the second argument replaces the caption in the same call.
            __Usual pocet = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pcaption = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;

            // nastavenie range
            oDCProgressBar1.Range = new Range(1, pocet);
            this.Caption = pcaption;

            return this;
        }

        public virtual __Usual PushButton1(params __Usual[] args)
        {
            // Only moves keyboard focus back to the progress window.
            this.SetFocus();
            return this;
        }

        public override __Usual PostInit(params __Usual[] args)
        {
            // Moves the window to the fixed point (550, 200) once it has been initialised,
            // whatever its default placement was.
            this.Origin = new Point(550, 200);
            return this;
        }
    }

    public partial class ProgresOkno : DataWindow
    {
        protected ProgressBar oDCProgressBar1;

        /// <summary>
        /// Unlike the ProgressOkno version, this one also takes focus back to the window after the
        /// base handler runs.
        /// </summary>
        public override __Usual ButtonDoubleClick(params __Usual[] args)
        {
            __Usual oControlEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            base.ButtonDoubleClick(oControlEvent);
            this.SetFocus();
            return __Usual._NIL;
        }

        public virtual __Usual NastavPocet(params __Usual[] args)
        {
            __Usual pocet = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            oDCProgressBar1.Position = pocet;
            return this;
        }

        /// <summary>
        /// Sets the same 1-to-pocet range and caption as ProgressOkno.NastavRange, but on this data
        /// window's own bar.
        /// </summary>
        public virtual __Usual NastavRange(params __Usual[] args)
        {
            __Usual pocet = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pcaption = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;

            // nastavenie range
            oDCProgressBar1.Range = new Range(1, pocet);
            this.Caption = pcaption;

            return this;
        }
    }

    public partial class RtfHelp : DialogWindow
    {
        protected RichEdit oDCrtfHelp;
        protected PushButton oCCbtnOK;

        /// <summary>
        /// Closes the dialog without recording which button was used, unlike InfoPanel.
        /// </summary>
        public virtual __Usual btnOK(params __Usual[] args)
        {
            EndDialog();
            return this;
        }

        /// <summary>
        /// The second argument names the file that is loaded into the rich edit, and the first
        /// becomes the caption.
        /// </summary>
        public virtual __Usual Napln(params __Usual[] args)
        {
            __Usual pCaption = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pFile = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
            this.Caption = pCaption;
            oDCrtfHelp.LoadFromFile(pFile);
            return this;
        }

        public override __Usual PostInit(params __Usual[] args)
        {
            // Runs after initialisation, so advanced typography is already on before Napln loads
            // any file.
            oDCrtfHelp.EnableAdvancedTypography(true);
            return __Usual._NIL;
        }
    }
}
