#pragma warning disable 1591

#region Imports
using XSharp;
#endregion

/// <summary>
/// The EvidOknoBr class.
/// </summary>
public partial class EvidOknoBr : VO.DataWindow
{

	#region Methods
	
	/// <summary>
	/// Called after the DataWindow has been completely initialized and after all SubForms have been initialize.
	/// </summary>
	public override __Usual PostInit(params __Usual[] args)
	{
		uint		ai;
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			this.LabelFax.Caption = "Č.bytu";
		} // if
		XSharp.RT.Functions.IVarPut(XSharp.__Usual.ToObject(this.Browser), "Caption", "EvidOknoBr");
		XSharp.RT.Functions.Send(this.Browser, "SetStandardStyle", 0);
		this.auStructbBrowserDoklady = new __Array(new __Usual[]
		{
			new __Array(new __Usual[] { "tmst", "C", 24, 0 }),
			new __Array(new __Usual[] { "rodcis1", "N", 2, 0 }),
			new __Array(new __Usual[] { "rodcis2", "N", 2, 0 }),
			new __Array(new __Usual[] { "DRUHDOKL", "C", 20, 0 }),
			new __Array(new __Usual[] { "SUMA", "N", 14, 2 }),
			new __Array(new __Usual[] { "ZOSTATOK", "N", 14, 2 }),
			new __Array(new __Usual[] { "DATUM", "C", 10, 0 }),
			new __Array(new __Usual[] { "DATDOR", "C", 10, 0 }),
			new __Array(new __Usual[] { "Popis", "C", 200, 0 }),
			new __Array(new __Usual[] { "DATPRAV1", "C", 10, 0 }),
			new __Array(new __Usual[] { "DRUHPREDPISU", "C", 1, 0 }),
			new __Array(new __Usual[] { "DATSTORNO", "C", 10, 0 })
		});
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
		{
			if ((Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL == 2) || XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
			{
				this.oDCpom_ind.Show();
			} // if
		} // if
		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2013)
		{
			this.oCCPEST.Hide();
			this.oDCPES.Hide();
			this.oCCAUPT.Hide();
			this.oDCAUP.Hide();
			this.oCCAUNT.Hide();
			this.oDCAUN.Hide();
		} // if
		if (Global.Functions.G_Govis)
		{
			this.oDCIDGovis.Show();
			this.oDCtxtIDGovis.Show();
			if (Global.Functions.GaktualizujEvidpoplzEvidobyv)
			{
				this.oDCtxtIDGovis.Value = "Ev.obyv.";
			} // if
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Seltelor"))
			{
				this.oDCtxtIDGovis.Value = "Datalan";
				if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "STOCNE"))
				{
					this.oDCico_dph.Show();
				} // if
			} // if
			this.oDCfaxp.Show();
			this.oDCtxtFaxp.Show();
		} // if
		if (XSharp.Core.Functions.At(".P", Global.Functions.G_VERSION) != 0)
		{
			this.ColumnSurname.Caption = "Názov";
			XSharp.RT.Functions.Send(this.Browser, "RemoveColumn", new __Usual(this.oDBTITUL));
			XSharp.RT.Functions.Send(this.Browser, "RemoveColumn", new __Usual(this.oDBMENO));
		} // if
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Obsanor") && !XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
		{
			this.oDCdatum_podania.Show();
			this.oDCIDGovis.Hide();
		}
		else
		{
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp1"))
			{
				this.oDCdatum_podania.Show();
				this.oDCtxtPov_rodcis.Show();
				this.oDCdatum_podania.Origin = new __Usual(new VO.Point(55, 453));
				this.oDCdatum_podania.Size = new __Usual(new VO.Dimension(83, 22));
				this.oDBRODCIS.Caption = "Int.symbol";
				this.oDCSC_RODCIS.Caption = "Int.symbol";
			}
			else
			{
				if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
				{
					if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
					{
						this.oDCdatum_podania.Show();
						this.oDCdatum_podania.Caption = "eDesk";
						this.oDCIDGovis.Hide();
					} // if
					if (Global.Functions.G_DANZNEHN || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "verej") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "rozvoj"))
					{
						this.oDCpov_rodcis.Show();
						this.oDCtxtPov_rodcis.Show();
						this.oDCtxtPov_rodcis.Caption = "Spis";
					} // if
				}
				else
				{
					XSharp.RT.Functions.Send(this.Browser, "RemoveColumn", new __Usual(this.oDBdatum_podania));
				} // if
			} // if
		} // if
		if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
		{
			this.oCCbtnEpixTechnology.Show();
			this.oCCbtnEpixTechnology.Caption = "ÚPVS";
		} // if
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "PRIESTUPKY"))
			{
				this.oCCbtnImportDBF.Show();
			} // if
		} // if
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
		{
			if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ") || Global.Functions.G_DANZNEHN)
			{
				this.oCCbtnImportDBF.Caption = "NextForm";
				this.oCCbtnImportDBF.Show();
			} // if
		} // if
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Evtaro") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "BrireTia") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "VelsaRo") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Pelnevel") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Elnovo") || Global.Functions.G_Bratislava)
		{
			this.oDCSC_OBEC.Value = "Súp.č.";
			this.oDCOBEC.Caption = "Súp.č.";
			this.oDBOBEC.Caption = "Súp.č.";
		} // if
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dratadex"))
		{
			this.LabelFax.Value = "Súp.č.";
		} // if
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Prinomex"))
		{
			this.oDCFilter_chkDP2006.Show();
			this.oDCFilter_chkDP2006.Disable();
		} // if
		if (Global.Functions.G_ALLPOPL)
		{
			if (!Global.Functions.G_SYSTEM || (!Global.Functions.G_DANZNEHN && XSharp.RT.Functions.Empty(Global.Functions.G_ROZDEL_PRISTUP)))
			{
				this.EditMiscAmount.Destroy();
			} // if
		} // if
		if (!Global.Functions.G_DANZNEHN && XSharp.RT.Functions.Len((__Usual)Global.Functions.G_PRISTUP) == 1u)
		{
			this.oDCUNI.Show();
			this.oCCUNIT.Show();
			this.oCCUNIT.Caption = Global.Functions.G_NAME[0];
		}
		else
		{
			if (Global.Functions.G_DANZNEHN)
			{
				if (!Global.Functions.G_Bratislava)
				{
					this.BytEdit.Show();
					this.ButtonApartment.Show();
					this.oDCSTA.Show();
					this.ButtonStateList.Show();
					this.EditPosition.Show();
					this.ButtonPosition.Show();
				} // if
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
				{
					this.oDCAUP.Show();
					this.oCCAUPT.Show();
					this.oDCAUN.Show();
					this.oCCAUNT.Show();
					this.oDCPES.Show();
					this.oCCPEST.Show();
				} // if
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
				{
					this.oCCUNIT.Show();
					this.oCCUNIT.Caption = "Prehľad";
				} // if
			}
			else
			{
				for (ai = 1; ai <= XSharp.RT.Functions.Len((__Usual)Global.Functions.G_PRISTUP); ai++)
				{
					if (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_PRISTUP[(int)ai - 1]) == "BYT")
					{
						this.BytEdit.Show();
						this.ButtonApartment.Show();
					}
					else if (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_PRISTUP[(int)ai - 1]) == "POZ")
					{
						this.EditPosition.Show();
						this.ButtonPosition.Show();
					}
					else if (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_PRISTUP[(int)ai - 1]) == "STA")
					{
						this.oDCSTA.Show();
						this.ButtonStateList.Show();
					}
					else if (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_PRISTUP[(int)ai - 1]) == "AUP")
					{
						this.oDCAUP.Show();
						this.oCCAUPT.Show();
						if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2013 && XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "demouser"))
						{
							this.EditItem17.Show();
							this.oCCPO17T.Show();
							this.oCCPO17T.Caption = Global.Functions.G_NAME[19];
						} // if
					}
					else if (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_PRISTUP[(int)ai - 1]) == "AUN")
					{
						this.oDCAUN.Show();
						this.oCCAUNT.Show();
					}
					else if (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_PRISTUP[(int)ai - 1]) == "PES")
					{
						this.oDCPES.Show();
						this.oCCPEST.Show();
					}
					else if (ai == 1)
					{
						this.EditItem1.Show();
						this.oCCPO1T.Show();
						this.oCCPO1T.Caption = Global.Functions.G_NAME[0];
					}
					else if (ai == 2)
					{
						this.EditItem2.Show();
						this.oCCPO2T.Show();
						this.oCCPO2T.Caption = Global.Functions.G_NAME[1];
					}
					else if (ai == 3)
					{
						this.EditItem3.Show();
						this.oCCPO3T.Show();
						this.oCCPO3T.Caption = Global.Functions.G_NAME[2];
					}
					else if (ai == 4)
					{
						this.EditItem4.Show();
						this.oCCPO4T.Show();
						this.oCCPO4T.Caption = Global.Functions.G_NAME[3];
					}
					else if (ai == 5)
					{
						this.EditItem5.Show();
						this.oCCPO5T.Show();
						this.oCCPO5T.Caption = Global.Functions.G_NAME[4];
					}
					else if (ai == 6)
					{
						this.EditItem6.Show();
						this.oCCPO6T.Show();
						this.oCCPO6T.Caption = Global.Functions.G_NAME[5];
					}
					else if (ai == 7)
					{
						this.EditItem7.Show();
						this.oCCPO7T.Show();
						this.oCCPO7T.Caption = Global.Functions.G_NAME[6];
					}
					else if (ai == 8)
					{
						this.EditItem8.Show();
						this.oCCPO8T.Show();
						this.oCCPO8T.Caption = Global.Functions.G_NAME[7];
					}
					else if (ai == 9)
					{
						this.EditItem9.Show();
						this.oCCPO9T.Show();
						this.oCCPO9T.Caption = Global.Functions.G_NAME[8];
					}
					else if (ai == 10)
					{
						this.EditItem10.Show();
						this.oCCPO10T.Show();
						this.oCCPO10T.Caption = Global.Functions.G_NAME[9];
					}
					else if (ai == 11)
					{
						this.EditItem11.Show();
						this.oCCPO11T.Show();
						this.oCCPO11T.Caption = Global.Functions.G_NAME[10];
					}
					else if (ai == 12)
					{
						this.EditItem12.Show();
						this.oCCPO12T.Show();
						this.oCCPO12T.Caption = Global.Functions.G_NAME[11];
					}
					else if (ai == 13)
					{
						this.EditItem13.Show();
						this.oCCPO13T.Show();
						this.oCCPO13T.Caption = Global.Functions.G_NAME[12];
					}
					else if (ai == 14)
					{
						this.EditItem14.Show();
						this.oCCPO14T.Show();
						this.oCCPO14T.Caption = Global.Functions.G_NAME[13];
					}
					else if (ai == 15)
					{
						this.EditItem15.Show();
						this.oCCPO15T.Show();
						this.oCCPO15T.Caption = Global.Functions.G_NAME[14];
					}
					else if (ai == 16)
					{
						this.EditItem16.Show();
						this.oCCPO16T.Show();
						this.oCCPO16T.Caption = Global.Functions.G_NAME[15];
					}
					else if (ai == 17)
					{
						this.EditItem17.Show();
						this.oCCPO17T.Show();
						this.oCCPO17T.Caption = Global.Functions.G_NAME[16];
					}
					else if (ai == 18)
					{
						this.EditItem18.Show();
						this.oCCPO18T.Show();
						this.oCCPO18T.Caption = Global.Functions.G_NAME[17];
					}
					else if (ai == 19)
					{
						this.EditItem19.Show();
						this.oCCPO19T.Show();
						this.oCCPO19T.Caption = Global.Functions.G_NAME[18];
					}
					else if (ai == 20)
					{
						this.EditItem20.Show();
						this.oCCPO20T.Show();
						this.oCCPO20T.Caption = Global.Functions.G_NAME[19];
					}
					else if (ai == 21)
					{
						this.EditItem21.Show();
						this.oCCPO21T.Show();
						this.oCCPO21T.Caption = Global.Functions.G_NAME[20];
					}
					else if (ai == 22)
					{
						this.EditItem22.Show();
						this.oCCPO22T.Show();
						this.oCCPO22T.Caption = Global.Functions.G_NAME[21];
					}
					else if (ai == 23)
					{
						this.EditItem23.Show();
						this.oCCPO23T.Show();
						this.oCCPO23T.Caption = Global.Functions.G_NAME[22];
					}
					else if (ai == 24)
					{
						this.EditItem24.Show();
						this.oCCPO24T.Show();
						this.oCCPO24T.Caption = Global.Functions.G_NAME[23];
					} // if
				} // for
			} // if
		} // if
		if (Global.Functions.G_IbaCitanie && XSharp.Core.Functions.At("blokuj evidokno pre iba čítanie", Global.Functions.G_DAP_GDPR) != 0)
		{
			this.oDCTELEFON.Hide();
			this.oDCtextEmail.Hide();
			this.EditNote.Hide();
			this.ButtonApartment.Disable();
			this.ButtonStateList.Disable();
			this.ButtonPosition.Disable();
			this.oCCAUPT.Disable();
			this.oCCPEST.Disable();
			this.oCCAUNT.Disable();
			this.oCCPO1T.Disable();
			this.oCCPO2T.Disable();
			this.oCCPO3T.Disable();
			this.oCCPO4T.Disable();
			this.oCCPO5T.Disable();
			this.oCCPO6T.Disable();
			this.oCCPO7T.Disable();
			this.oCCPO8T.Disable();
			this.oCCPO9T.Disable();
			this.oCCPO10T.Disable();
			this.oCCPO11T.Disable();
			this.oCCPO12T.Disable();
			this.oCCPO13T.Disable();
			this.oCCPO14T.Disable();
			this.oCCPO15T.Disable();
			this.oCCPO16T.Disable();
			this.oCCPO17T.Disable();
			this.oCCPO18T.Disable();
			this.oCCPO19T.Disable();
			this.oCCPO20T.Disable();
			this.oCCPO21T.Disable();
			this.oCCPO22T.Disable();
			this.oCCPO23T.Disable();
			this.oCCPO24T.Disable();
		} // if
		this.oDBRODCIS.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(255, 128, 128))));
		this.ColumnPersonalId.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(1))));
		this.ColumnPersonalId.TextColor = new __Usual(new VO.Color(7));
		this.oDBFOico.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(1))));
		this.oDBFOico.TextColor = new __Usual(new VO.Color(7));
		this.ColumnSurname.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(1))));
		this.ColumnSurname.TextColor = new __Usual(new VO.Color(7));
		this.oDBMENO.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(1))));
		this.oDBMENO.TextColor = new __Usual(new VO.Color(7));
		this.oDBTITUL.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(1))));
		this.oDBTITUL.TextColor = new __Usual(new VO.Color(7));
		this.oDBfaktadresa.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(192, 192, 192))));
		this.oDBIDGovis.Background = new __Usual(new VO.Brush(new __Usual(new VO.Color(255, 255, 223))));
		return new __Usual(this);
	}

	#endregion

}

#pragma warning restore 1591
