/*
 * Shows a dialog where the user chooses how a document goes to the registry, and leaves that
 * choice in public fields that the caller reads after the dialog closes. PostInit reads stored
 * checkbox states from the Kody row for the current code and sets the caption and the bottom
 * texts. For some form types it also fills the approval-process combo box from a SQL query.
 * ButtonClick writes each checkbox toggle back to Kody, so the next opening shows the same states.
 * Each of the three buttons sets P_RETURN to its own mode, builds E_CHK, stores the chosen
 * approval type and ends the dialog.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using VO;
using XSharp;
using XSharp.Internal;
using static Global.Functions;
using static Utilities.Functions;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using vs2012lib;
namespace TALMELOR {
    public partial class DialogPohladTalmelor : VO.DialogWindow 
	{
        protected VO.CheckBox oDCchkDoVlastnychRuk;
        protected VO.CheckBox oDCchkSFikciouDorucenia;
        protected VO.CheckBox oDCchkdoSchvalovaciehoProcesu;
        protected VO.ComboBox oDCcmbTypProcesu;
        protected VO.PushButton oCCbtnIbaUpvs;
		protected VO.PushButton oCCbtnTalmelor;
		protected VO.PushButton oCCbtnPohlad;
        protected VO.FixedText oDCFixedText1;
        protected VO.FixedText oDCFixedText2;
        protected VO.FixedText oDCFixedText3;
        protected VO.FixedText oDCFixedText4;
        protected VO.CheckBox oDCchkPecat;
        protected VO.CheckBox oDCchkOdoslanieDoUpvs;
        protected VO.GroupBox oDCGroupBox1;
        protected VO.FixedText oDCFixedText5;
        protected VO.FixedText oDCFixedText6;
		protected VO.GroupBox oDCGroupBox2;
		protected VO.GroupBox oDCGroupBox3;
		/// <summary>
		/// Mode of the button that closed the dialog. PostInit clears it, so it stays empty unless
		/// btnIbaUpvs, btnPohlad or btnTalmelor runs.
		/// </summary>
		public string P_RETURN;
		/// <summary>
		/// A base form name followed by the suffixes of the checked flags, built the same way by
		/// all three button handlers.
		/// </summary>
		public string E_CHK;
		/// <summary>
		/// Copied from the upload checkbox at the moment a button is clicked.
		/// </summary>
		public bool E_ODOSLANIE_DO_UPVS;
		/// <summary>
		/// Full combo text of the chosen approval type (code, then name). It is empty when the
		/// approval checkbox is off or nothing is selected.
		/// </summary>
		public string E_TYP_SCHVALOVACIEHO_PROCESU;

        /// <summary>
        /// Closes the dialog in the "UPVS_IBA_REGISTRATURA" mode. btnPohlad and btnTalmelor run the
        /// same steps and differ only in the P_RETURN value.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnIbaUpvs(params __Usual[] x)
        {

            string lcChck = "";

            P_RETURN = "UPVS_IBA_REGISTRATURA";
            E_ODOSLANIE_DO_UPVS = oDCchkOdoslanieDoUpvs.Value;


            // G_ZENMENEX is tested before G_Telbetec, so when both are set the first base name
            // wins.
            if (G_ZENMENEX)
            {
                lcChck = "EISSAMO.Form_out";
            }
            else if (G_Telbetec)
            {
                lcChck = "esmao.eforms.telbetec.obec_out";
            }
            else
            {
                lcChck = "esmao.eforms.form_out";
            }


            // Suffixes are appended in the fixed order vr, fd, KSC. For example, with neither
            // global set and only the first and third boxes checked, E_CHK becomes
            // "esmao.eforms.form_outvrKSC".
            if (oDCchkDoVlastnychRuk.Value)
            {
                lcChck += "vr";
            }
            if (oDCchkSFikciouDorucenia.Value)
            {
                lcChck += "fd";
            }
            if (oDCchkPecat.Value)
            {
                lcChck += "KSC";
            }

            E_CHK = lcChck;

            // Typ schvaľovacieho procesu 
            if (oDCchkdoSchvalovaciehoProcesu.Value && !Empty(oDCcmbTypProcesu.Value))
            {
                // The combo text is taken only when the approval box is checked and something is
                // selected. Otherwise the empty string tells both the caller and the next step
                // that no approval type applies.
                E_TYP_SCHVALOVACIEHO_PROCESU = oDCcmbTypProcesu.Value;
            }
            else
            {
                E_TYP_SCHVALOVACIEHO_PROCESU = "";
            }



            // nastavenie typu schvaľovacieho procesu pre daný obsah
            if (!Empty(E_TYP_SCHVALOVACIEHO_PROCESU))
            {
                // Left(...,3) keeps the code part, which PostInit built right-aligned in three
                // characters. For example, "  7 X" stores 7, and the next PostInit reads that
                // number back to preselect the same entry.
                UpdateTable("Kody", "TypSchvalovaciehoProcesu=" + Left(E_TYP_SCHVALOVACIEHO_PROCESU, 3), "kod='" + CCODE + "'", true);
            }




            // Runs only after all result fields are set, because the caller reads them once the
            // dialog returns.
            EndDialog();

            return __Usual._NIL;
        }
        /// <summary>
        /// Same steps as btnIbaUpvs with mode "UPVS_POHLAD". This button is disabled while the
        /// upload box is checked and hidden in repeated-print mode, so it is only reachable for a
        /// single document without upload.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnPohlad(params __Usual[] x)
		{

            string lcChck = "";

			P_RETURN = "UPVS_POHLAD";
			E_ODOSLANIE_DO_UPVS = oDCchkOdoslanieDoUpvs.Value;

            #region NastavenieFormular

            if (G_ZENMENEX)
            {
                lcChck = "EISSAMO.Form_out";
            }
            else if (G_Telbetec)
            {
                lcChck = "esmao.eforms.telbetec.obec_out";
            }
            else
            {
                lcChck = "esmao.eforms.form_out";
            }
            #endregion

            if (oDCchkDoVlastnychRuk.Value)
            {
                lcChck += "vr";   
            }
            if (oDCchkSFikciouDorucenia.Value)
            {
                lcChck += "fd";
            }
            if (oDCchkPecat.Value)
            {
                lcChck += "KSC";
            }

            E_CHK = lcChck;

            #region NastavenieSchvalovaciehoProcesu 
            // Typ schvaľovacieho procesu 
            if (oDCchkdoSchvalovaciehoProcesu.Value && !Empty(oDCcmbTypProcesu.Value))
            {
                E_TYP_SCHVALOVACIEHO_PROCESU = oDCcmbTypProcesu.Value;
            }
            else
            {
                E_TYP_SCHVALOVACIEHO_PROCESU = "";
            }

            // nastavenie typu schvaľovacieho procesu pre daný obsah
            if (!Empty(E_TYP_SCHVALOVACIEHO_PROCESU))
            {
                // Persisting the type here lets the next PostInit preselect it in the combo box.
                UpdateTable("Kody", "TypSchvalovaciehoProcesu=" + Left(E_TYP_SCHVALOVACIEHO_PROCESU, 3), "kod='" + CCODE + "'", true);
            }
            #endregion


            EndDialog();
            
            return __Usual._NIL;
		}
        /// <summary>
        /// Same steps again with mode "UPVS_TALMELOR", preceded by a console trace line.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnTalmelor(params __Usual[] x)
		{
			Konzola.WriteLine("TalmelorOkno.btnpohlad()", "DIALOGPOHLADTLAC - DEBUG - 1");

            string lcChck = "";

			P_RETURN = "UPVS_TALMELOR";
            E_ODOSLANIE_DO_UPVS = oDCchkOdoslanieDoUpvs.Value;

            #region NastavenieFormular

            if (G_ZENMENEX)
            {
                lcChck = "EISSAMO.Form_out";
            }
            else if (G_Telbetec)
            {
                lcChck = "esmao.eforms.telbetec.obec_out";
            }
            else
            {
                lcChck = "esmao.eforms.form_out";
            }
            #endregion


            if (oDCchkDoVlastnychRuk.Value)
            {
                lcChck += "vr";
            }
            if (oDCchkSFikciouDorucenia.Value)
            {
                lcChck += "fd";
            }
            if (oDCchkPecat.Value)
            {
                lcChck += "KSC";
            }

            E_CHK = lcChck;

            #region NastavenieSchvalovaciehoProcesu

            // Typ schvaľovacieho procesu 
            if (oDCchkdoSchvalovaciehoProcesu.Value && ! Empty(oDCcmbTypProcesu.Value))
            {
                E_TYP_SCHVALOVACIEHO_PROCESU = oDCcmbTypProcesu.Value;
            }
            else
            {
                E_TYP_SCHVALOVACIEHO_PROCESU = "";
            }



            // nastavenie typu schvaľovacieho procesu pre daný obsah
            if (!Empty(E_TYP_SCHVALOVACIEHO_PROCESU))
            {
                UpdateTable("Kody", "TypSchvalovaciehoProcesu=" + Left(E_TYP_SCHVALOVACIEHO_PROCESU, 3),"kod='" + CCODE + "'", true);
            }
            #endregion


			EndDialog();
            return __Usual._NIL;
		}
		/// <summary>
		/// The base handler runs first. The clicked control's Name then picks which Kody column
		/// receives 'T' or 'F' for the CCODE row, and PostInit later reads those same columns back.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public override __Usual ButtonClick(params __Usual[] x)
		{
			__Usual oControlEvent = x == null || x.Length < 1 ? __Usual._NIL : x[0];
			// The control comes from the event's Control property. Without an event argument it is
			// NIL.
			Control oControl = (Control)__Usual.ToObject(IsNil(oControlEvent) ? __Usual._NIL : IVarGet(__Usual.ToObject(oControlEvent), "Control"));
			base.ButtonClick(oControlEvent);

			// The names are compared in upper case exactly as written. Any other control name
			// leaves Kody untouched.
			if (oControl.Name == "CHKDOVLASTNYCHRUK")
			{
				if (oDCchkDoVlastnychRuk.Value)
                {
                    UpdateTable("Kody", $"chkDoVlastnychRuk='T'","kod='" + CCODE + "'", true);
                }
				else
				{
					UpdateTable("Kody", $"chkDoVlastnychRuk='F'", "kod='" + CCODE + "'", true);
				}
			}
			else if (oControl.Name == "CHKSFIKCIOUDORUCENIA")
			{
				if (oDCchkSFikciouDorucenia.Value)
				{
					UpdateTable("Kody", $"chkSFikciouDorucenia='T'", "kod='" + CCODE + "'", true);
				}
				else
				{
					UpdateTable("Kody", $"chkSFikciouDorucenia='F'", "kod='" + CCODE + "'", true);
				}
			}
			else if (oControl.Name == "CHKPECAT")
			{
				if (oDCchkPecat.Value)
				{
					UpdateTable("Kody", $"chkPecat='T'", "kod='" + CCODE + "'", true);
				}
				else
				{
					UpdateTable("Kody", $"chkPecat='F'", "kod='" + CCODE + "'", true);
				}
			}
            else if (oControl.Name == "CHKODOSLANIEDOUPVS")
            {
                // Checking the upload box also disables the preview button, matching what PostInit
                // does when the stored value is 'T'.
                if (oDCchkOdoslanieDoUpvs.Value)
                {
                    UpdateTable("Kody", $"chkOdoslanieDoUpvs='T'", "kod='" + CCODE + "'", true);
                    oCCbtnPohlad.Disable();
                }
                else
                {
                    UpdateTable("Kody", $"chkOdoslanieDoUpvs='F'", "kod='" + CCODE + "'", true);
                    oCCbtnPohlad.Enable();
                }
            }

			return __Usual._NIL;
		}
        /// <summary>
        /// Runs after the controls exist. uExtra (second argument) switches between single-document
        /// and repeated-print layout. The stored flags preset the checkboxes, and the approval
        /// combo is filled only for certain form types.
        /// </summary>
        [ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
        public override __Usual PostInit(params __Usual[] x)
		{
			__Usual oParent = x != null && x.Length > 0 ? x[0] : __Usual._NIL;
			__Usual uExtra = x != null && x.Length > 1 ? x[1] : __Usual._NIL;
            string cDoVlastnychRuk;
			string cSFikciouDorucenia;
            string cPecat;
            string cOdosieladDoUpvs;
            string cWhere;
            int nTypSchvalovaciehoProcesu;
            uint t;
            VO.SQLSelect oSel;
            var aKody = new __Array();
            var aNazvy = new __Array();

            // When uExtra evaluates false, the dialog is in single-document mode. Otherwise it is
            // marked as repeated printing, and the preview button and its label are hidden.
            if (! uExtra)
			{
				Caption += "    Jeden dokument";
			}
			else
			{
				Caption += "    Opakovaná tlač";
				oCCbtnPohlad.Hide();
				oDCFixedText1.Hide();
			}
            // zmena textu dole
            if (G_DocDoPDF)
            {
                oDCFixedText3.Value = "Dokument bude vytlačený, konvertovaný do PDF a zaslaný do Registratúry.";
                oDCFixedText4.Value = "Dokument bude konvertovaný do PDF a zaslaný do Registratúry.";
            }
            else
            {
                oDCFixedText3.Value = "Dokument bude vytlačený a zaslaný do Registratúry v tvare WORD (prevod na PDF nie je nastavený).";
                oDCFixedText4.Value = "Dokument bude zaslaný do Registratúry v tvare WORD (prevod na PDF nie je nastavený).";
            }

            // Only a stored "T" checks a box. Any other value, including an empty one, leaves the
            // box as it was.
            cDoVlastnychRuk = (string)SelectValueString("kody", "chkDoVlastnychRuk", G_CCODE_podmienka);
			if (cDoVlastnychRuk == "T")
			{
				oDCchkDoVlastnychRuk.Value = true;
			}

			cSFikciouDorucenia = (string)SelectValueString("kody", "chkSFikciouDorucenia", G_CCODE_podmienka);
			if (cSFikciouDorucenia == "T")
			{
				oDCchkSFikciouDorucenia.Value = true;
			}

			cPecat = (string)SelectValueString("kody", "chkPecat", G_CCODE_podmienka);
			if (cPecat == "T")
			{
				oDCchkPecat.Value = true;
			}

            // Mirrors ButtonClick, so a stored upload choice also disables the preview button on
            // open.
            cOdosieladDoUpvs = (string)SelectValueString("kody", "chkOdoslanieDoUpvs", G_CCODE_podmienka);
            if (cOdosieladDoUpvs == "T")
            {
                oDCchkOdoslanieDoUpvs.Value = true;
                oCCbtnPohlad.Disable();
            }

            E_TYP_SCHVALOVACIEHO_PROCESU = "";
            // && binds tighter than ||, so the approval controls appear for VseobecnaAgenda or
            // UradnyDokument only with PDF conversion, and for UradnyList regardless of it.
            if ((G_T_FORMULAR == "VseobecnaAgenda" || G_T_FORMULAR == "UradnyDokument") && G_DocDoPDF || G_T_FORMULAR == "UradnyList")
            {
                oDCchkdoSchvalovaciehoProcesu.Show();

                // The stored type number is kept here and used after the list is built to
                // preselect the matching entry.
                nTypSchvalovaciehoProcesu = (int) SelectValueNumeric("kody", "TypSchvalovaciehoProcesu",G_CCODE_podmienka);

                aKody = new __Array();
                aNazvy = new __Array();

                cWhere = G_POSTA_DATABAZA + ".dbo.r_adresy";
                // These two variables are reused for the user's ORGSTR1 and ORGSTR2 from the
                // active r_adresy row for G_KOD_POSTA. Here they are not checkbox flags.
                cDoVlastnychRuk = (string)SelectValueString(cWhere, "ORGSTR1", "ID_ZAM = '" + G_KOD_POSTA + "' AND AKTIVNY = 'A'");
                cSFikciouDorucenia = (string)SelectValueString(cWhere, "ORGSTR2", "ID_ZAM = '" + G_KOD_POSTA + "' AND AKTIVNY = 'A'");

                // The query lists active process types of three kinds: those with both org levels
                // empty, those bound to the user's ORGSTR1 alone, and those bound to both ORGSTR1
                // and ORGSTR2. Quotes in the values are doubled, and the rows are ordered by the
                // two org columns.
                cWhere = " select P.ID as ID,P.nazov as nazov from " + G_POSTA_DATABAZA + ".dbo.R_Proces_Typ as P";
                cWhere += " left outer join " + G_POSTA_DATABAZA + ".dbo.r_orgstr1 as R1 on R1.ID = P.ORGSTR1";
                cWhere += " left outer join " + G_POSTA_DATABAZA + ".dbo.r_orgstr2 as R2 on R2.ID = P.OrgStr2 and R2.OrgStr1 = P.OrgStr1";
                cWhere += " where  ((P.OrgStr1 = '' AND P.OrgStr2 = '')";
                cWhere += "  OR (P.OrgStr1 = '" + (cDoVlastnychRuk ?? "").Replace("'", "''") + "' AND P.OrgStr2 = '')" + 
                    " OR (P.OrgStr1 = '" + (cDoVlastnychRuk ?? "").Replace("'", "''") + "' AND P.OrgStr2 = '" + (cSFikciouDorucenia ?? "").Replace("'", "''") + "')";
                cWhere += ") AND P.Aktivny = 1";
                cWhere += " order by P.ORGSTR1,P.ORGSTR2";

                oSel = new VO.SQLSelect(cWhere, oSpojenie1);
                oSel.Execute();

                ShowSelError_xide(false, false, oSel);

                if (oSel.BoF && oSel.EoF)
                {
                    oSel.Close();
                }
                else
                {
                    // IDs and trimmed names go into two parallel arrays, so the same position
                    // describes the same process type.
                    while (!oSel.EoF)
                    {
                        AAdd(aKody, oSel.FIELDGET(ControlSymbols._id));
                        AAdd(aNazvy, AllTrim((string)oSel.FIELDGET(ControlSymbols._nazov)));
                        oSel.Skip();
                    }
                }
                oSel.Close();

                // t counts from 1 to match Len and AScan, hence the t - 1 index into the
                // zero-based indexer. Each item is the ID right-aligned in three characters, a
                // space and the name; for example, ID 7 with name "A" gives "  7 A".
                for (t = 1; t <= Len(aKody); t++)
                {
                    oDCcmbTypProcesu.AddItem(Str(aKody[(int)t - 1], 3, 0) + " " + AllTrim((string)aNazvy[(int)t - 1]));
                }

                // AScan returns the 1-based position of the stored type, or 0 when the query did
                // not return it. With 0, the combo keeps no preset selection.
                t = AScan(aKody, nTypSchvalovaciehoProcesu);

                if (t != 0)
                {
                    oDCcmbTypProcesu.Value = Str(aKody[(int)t - 1], 3, 0) + " " + AllTrim((string)aNazvy[(int)t - 1]);
                }

                oDCcmbTypProcesu.Show();
            }
            // Both results start empty, so the caller sees no mode until a button handler fills
            // them.
            P_RETURN = "";
			E_CHK = "";

			return __Usual._NIL;
		}
	}

}
