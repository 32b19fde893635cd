public partial class W_Zoznam_sub : VO.DataWindow
{
	protected VO.DataColumn oDBTypZmeny;
	protected VO.DataColumn oDBRC;
	protected VO.DataColumn oDBMeno;
	protected VO.DataColumn oDBUlica;
	protected VO.DataColumn oDBMesto;
	protected VO.DataColumn oDBPSC;
	protected VO.DataColumn oDBStav;
	protected VO.DataColumn oDBPozn;
	protected VO.SingleLineEdit oDCPSC;
	protected VO.SingleLineEdit oDCMesto;
	protected VO.SingleLineEdit oDCUlica;
	protected VO.SingleLineEdit oDCMeno;
	protected VO.SingleLineEdit oDCRC;
	protected VO.SingleLineEdit oDCTypZmeny;
	protected VO.SingleLineEdit oDCStav;
	protected VO.SingleLineEdit oDCtmst;
	protected VO.SingleLineEdit oDCPozn;
	protected VO.FixedText oDCFixedText1;
	protected VO.FixedText oDCFixedText2;
	protected VO.FixedText oDCFixedText3;
	protected VO.FixedText oDCFixedText4;
	protected VO.FixedText oDCFixedText5;
	protected VO.FixedText oDCFixedText6;
	protected VO.FixedText oDCFixedText7;
	protected VO.FixedText oDCFixedText8;
	protected VO.SingleLineEdit oDCDatumZmeny;
	protected VO.DataColumn oDBDatumZmeny;
	
	public virtual XSharp.__Usual Meno
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._meno });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._meno, val });
		}
	}
	
	public virtual XSharp.__Usual Mesto
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._mesto });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._mesto, val });
		}
	}
	
	public virtual XSharp.__Usual Pozn
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._pozn });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._pozn, val });
		}
	}
	
	public virtual XSharp.__Usual PSC
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._psc });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._psc, val });
		}
	}
	
	public virtual XSharp.__Usual RC
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._rc });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._rc, val });
		}
	}
	
	public virtual XSharp.__Usual Stav
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._stav });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._stav, val });
		}
	}
	
	public virtual XSharp.__Usual tmst
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._tmst });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._tmst, val });
		}
	}
	
	public virtual XSharp.__Usual TypZmeny
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._typzmeny });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._typzmeny, val });
		}
	}
	
	public virtual XSharp.__Usual Ulica
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._ulica });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._ulica, val });
		}
	}
	
	public virtual XSharp.__Usual DatumZmeny
	{
		get
		{
			return this.FIELDGET(new XSharp.__Usual[] { FieldSymbols._datumzmeny });
		}
		set
		{
			var val = value;
			this.FIELDPUT(new XSharp.__Usual[] { FieldSymbols._datumzmeny, val });
		}
	}
}
