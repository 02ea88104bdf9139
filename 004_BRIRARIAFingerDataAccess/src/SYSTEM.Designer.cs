namespace BRIRARIA.FingerDataAccess.WinKart {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SYSTEM")]
	public class SYSTEM {
		private string _Dir;
		private System.Nullable<decimal> _Round;
		private System.Nullable<decimal> _RoundVal;
		private System.Nullable<decimal> _RoundBound;
		private System.Nullable<decimal> _Elapse;
		private string _NightBegin;
		private string _NightEnd;
		private string _Period1B;
		private string _Period1E;
		private string _Period2B;
		private string _Period2E;
		private string _Period3B;
		private string _Period3E;
		private string _Period4B;
		private string _Period4E;
		private string _Period5B;
		private string _Period5E;
		private string _Period6B;
		private string _Period6E;
		private string _Period7B;
		private string _Period7E;
		private string _Period8B;
		private string _Period8E;
		private string _Period9B;
		private string _Period9E;
		private string _Period10B;
		private string _Period10E;
		private string _Period11B;
		private string _Period11E;
		private string _Period12B;
		private string _Period12E;
		private System.Nullable<decimal> _Hushmand;
		private System.Nullable<decimal> _Usekeys;
		private System.Nullable<decimal> _NumYears;
		private string _Years;
		private System.Nullable<char> _A_Type;
		private System.Nullable<char> _B_Type;
		private System.Nullable<char> _C_Type;
		private System.Nullable<char> _D_Type;
		private System.Nullable<decimal> _A_Code;
		private System.Nullable<decimal> _B_Code;
		private System.Nullable<decimal> _C_Code;
		private System.Nullable<decimal> _D_Code;
		private System.Nullable<decimal> _StartMorLeft;
		private string _LBackupDate;
		private string _LBackupTime;
		private string _RamezanStart;
		private string _RamezanEnd;
		private string _Mor_Code1;
		private string _Mor_Code2;
		private string _Mor_Code3;
		private string _Mor_Code4;
		private string _Mor_Code5;
		private string _Mor_Code6;
		private string _Mor_Code7;
		private string _Mor_Code8;
		private string _Mam_Code1;
		private string _Mam_Code2;
		private string _Mam_Code3;
		private string _Mam_Code4;
		private string _Mam_Code5;
		private string _Mam_Code6;
		private string _Mam_Code7;
		private string _Mam_Code8;
		private Binary _BackGroundPic;
		private System.Nullable<bool> _BackGroundPicVisible;
		private System.Nullable<bool> _ContinueDumping;
		private System.Nullable<decimal> _Timeout;
		private string _AddressURL;
		private string _TextURL;
		private System.Nullable<decimal> _MaxServiceLate;
		private System.Nullable<decimal> _MaxMor;
		private System.Nullable<decimal> _MaxPresence;
		private System.Nullable<decimal> _MaxAbsence;
		private System.Nullable<decimal> _MinAbsence;
		private System.Nullable<decimal> _BeforeEnter;
		private System.Nullable<decimal> _AfterEnter;
		private System.Nullable<decimal> _BeforeExit;
		private System.Nullable<decimal> _AfterExit;
		private string _Exd;
		private System.Nullable<char> _MorTransfer;
		private System.Nullable<char> _MisTransfer;
		private System.Nullable<decimal> _PReadInterval;
		public SYSTEM() {
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dir", DbType="Char(255)")]
		public string Dir {
			get {
				return this._Dir;
			}
			set {
				if ((this._Dir != value)) {
					this._Dir = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Round", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> Round {
			get {
				return this._Round;
			}
			set {
				if ((this._Round != value)) {
					this._Round = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoundVal", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> RoundVal {
			get {
				return this._RoundVal;
			}
			set {
				if ((this._RoundVal != value)) {
					this._RoundVal = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoundBound", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> RoundBound {
			get {
				return this._RoundBound;
			}
			set {
				if ((this._RoundBound != value)) {
					this._RoundBound = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Elapse", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> Elapse {
			get {
				return this._Elapse;
			}
			set {
				if ((this._Elapse != value)) {
					this._Elapse = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NightBegin", DbType="Char(5)")]
		public string NightBegin {
			get {
				return this._NightBegin;
			}
			set {
				if ((this._NightBegin != value)) {
					this._NightBegin = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NightEnd", DbType="Char(5)")]
		public string NightEnd {
			get {
				return this._NightEnd;
			}
			set {
				if ((this._NightEnd != value)) {
					this._NightEnd = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period1B", DbType="Char(5)")]
		public string Period1B {
			get {
				return this._Period1B;
			}
			set {
				if ((this._Period1B != value)) {
					this._Period1B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period1E", DbType="Char(5)")]
		public string Period1E {
			get {
				return this._Period1E;
			}
			set {
				if ((this._Period1E != value)) {
					this._Period1E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period2B", DbType="Char(5)")]
		public string Period2B {
			get {
				return this._Period2B;
			}
			set {
				if ((this._Period2B != value)) {
					this._Period2B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period2E", DbType="Char(5)")]
		public string Period2E {
			get {
				return this._Period2E;
			}
			set {
				if ((this._Period2E != value)) {
					this._Period2E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period3B", DbType="Char(5)")]
		public string Period3B {
			get {
				return this._Period3B;
			}
			set {
				if ((this._Period3B != value)) {
					this._Period3B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period3E", DbType="Char(5)")]
		public string Period3E {
			get {
				return this._Period3E;
			}
			set {
				if ((this._Period3E != value)) {
					this._Period3E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period4B", DbType="Char(5)")]
		public string Period4B {
			get {
				return this._Period4B;
			}
			set {
				if ((this._Period4B != value)) {
					this._Period4B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period4E", DbType="Char(5)")]
		public string Period4E {
			get {
				return this._Period4E;
			}
			set {
				if ((this._Period4E != value)) {
					this._Period4E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period5B", DbType="Char(5)")]
		public string Period5B {
			get {
				return this._Period5B;
			}
			set {
				if ((this._Period5B != value)) {
					this._Period5B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period5E", DbType="Char(5)")]
		public string Period5E {
			get {
				return this._Period5E;
			}
			set {
				if ((this._Period5E != value)) {
					this._Period5E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period6B", DbType="Char(5)")]
		public string Period6B {
			get {
				return this._Period6B;
			}
			set {
				if ((this._Period6B != value)) {
					this._Period6B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period6E", DbType="Char(5)")]
		public string Period6E {
			get {
				return this._Period6E;
			}
			set {
				if ((this._Period6E != value)) {
					this._Period6E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period7B", DbType="Char(5)")]
		public string Period7B {
			get {
				return this._Period7B;
			}
			set {
				if ((this._Period7B != value)) {
					this._Period7B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period7E", DbType="Char(5)")]
		public string Period7E {
			get {
				return this._Period7E;
			}
			set {
				if ((this._Period7E != value)) {
					this._Period7E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period8B", DbType="Char(5)")]
		public string Period8B {
			get {
				return this._Period8B;
			}
			set {
				if ((this._Period8B != value)) {
					this._Period8B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period8E", DbType="Char(5)")]
		public string Period8E {
			get {
				return this._Period8E;
			}
			set {
				if ((this._Period8E != value)) {
					this._Period8E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period9B", DbType="Char(5)")]
		public string Period9B {
			get {
				return this._Period9B;
			}
			set {
				if ((this._Period9B != value)) {
					this._Period9B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period9E", DbType="Char(5)")]
		public string Period9E {
			get {
				return this._Period9E;
			}
			set {
				if ((this._Period9E != value)) {
					this._Period9E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period10B", DbType="Char(5)")]
		public string Period10B {
			get {
				return this._Period10B;
			}
			set {
				if ((this._Period10B != value)) {
					this._Period10B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period10E", DbType="Char(5)")]
		public string Period10E {
			get {
				return this._Period10E;
			}
			set {
				if ((this._Period10E != value)) {
					this._Period10E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period11B", DbType="Char(5)")]
		public string Period11B {
			get {
				return this._Period11B;
			}
			set {
				if ((this._Period11B != value)) {
					this._Period11B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period11E", DbType="Char(5)")]
		public string Period11E {
			get {
				return this._Period11E;
			}
			set {
				if ((this._Period11E != value)) {
					this._Period11E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period12B", DbType="Char(5)")]
		public string Period12B {
			get {
				return this._Period12B;
			}
			set {
				if ((this._Period12B != value)) {
					this._Period12B = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Period12E", DbType="Char(5)")]
		public string Period12E {
			get {
				return this._Period12E;
			}
			set {
				if ((this._Period12E != value)) {
					this._Period12E = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hushmand", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> Hushmand {
			get {
				return this._Hushmand;
			}
			set {
				if ((this._Hushmand != value)) {
					this._Hushmand = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Usekeys", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> Usekeys {
			get {
				return this._Usekeys;
			}
			set {
				if ((this._Usekeys != value)) {
					this._Usekeys = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumYears", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> NumYears {
			get {
				return this._NumYears;
			}
			set {
				if ((this._NumYears != value)) {
					this._NumYears = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Years", DbType="Char(255)")]
		public string Years {
			get {
				return this._Years;
			}
			set {
				if ((this._Years != value)) {
					this._Years = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_A_Type", DbType="Char(1)")]
		public System.Nullable<char> A_Type {
			get {
				return this._A_Type;
			}
			set {
				if ((this._A_Type != value)) {
					this._A_Type = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_B_Type", DbType="Char(1)")]
		public System.Nullable<char> B_Type {
			get {
				return this._B_Type;
			}
			set {
				if ((this._B_Type != value)) {
					this._B_Type = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_C_Type", DbType="Char(1)")]
		public System.Nullable<char> C_Type {
			get {
				return this._C_Type;
			}
			set {
				if ((this._C_Type != value)) {
					this._C_Type = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_D_Type", DbType="Char(1)")]
		public System.Nullable<char> D_Type {
			get {
				return this._D_Type;
			}
			set {
				if ((this._D_Type != value)) {
					this._D_Type = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_A_Code", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> A_Code {
			get {
				return this._A_Code;
			}
			set {
				if ((this._A_Code != value)) {
					this._A_Code = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_B_Code", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> B_Code {
			get {
				return this._B_Code;
			}
			set {
				if ((this._B_Code != value)) {
					this._B_Code = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_C_Code", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> C_Code {
			get {
				return this._C_Code;
			}
			set {
				if ((this._C_Code != value)) {
					this._C_Code = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_D_Code", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> D_Code {
			get {
				return this._D_Code;
			}
			set {
				if ((this._D_Code != value)) {
					this._D_Code = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartMorLeft", DbType="Decimal(6,0)")]
		public System.Nullable<decimal> StartMorLeft {
			get {
				return this._StartMorLeft;
			}
			set {
				if ((this._StartMorLeft != value)) {
					this._StartMorLeft = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LBackupDate", DbType="Char(10)")]
		public string LBackupDate {
			get {
				return this._LBackupDate;
			}
			set {
				if ((this._LBackupDate != value)) {
					this._LBackupDate = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LBackupTime", DbType="Char(5)")]
		public string LBackupTime {
			get {
				return this._LBackupTime;
			}
			set {
				if ((this._LBackupTime != value)) {
					this._LBackupTime = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RamezanStart", DbType="Char(5)")]
		public string RamezanStart {
			get {
				return this._RamezanStart;
			}
			set {
				if ((this._RamezanStart != value)) {
					this._RamezanStart = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RamezanEnd", DbType="Char(5)")]
		public string RamezanEnd {
			get {
				return this._RamezanEnd;
			}
			set {
				if ((this._RamezanEnd != value)) {
					this._RamezanEnd = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code1", DbType="Char(5)")]
		public string Mor_Code1 {
			get {
				return this._Mor_Code1;
			}
			set {
				if ((this._Mor_Code1 != value)) {
					this._Mor_Code1 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code2", DbType="Char(5)")]
		public string Mor_Code2 {
			get {
				return this._Mor_Code2;
			}
			set {
				if ((this._Mor_Code2 != value)) {
					this._Mor_Code2 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code3", DbType="Char(5)")]
		public string Mor_Code3 {
			get {
				return this._Mor_Code3;
			}
			set {
				if ((this._Mor_Code3 != value)) {
					this._Mor_Code3 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code4", DbType="Char(5)")]
		public string Mor_Code4 {
			get {
				return this._Mor_Code4;
			}
			set {
				if ((this._Mor_Code4 != value)) {
					this._Mor_Code4 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code5", DbType="Char(5)")]
		public string Mor_Code5 {
			get {
				return this._Mor_Code5;
			}
			set {
				if ((this._Mor_Code5 != value)) {
					this._Mor_Code5 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code6", DbType="Char(5)")]
		public string Mor_Code6 {
			get {
				return this._Mor_Code6;
			}
			set {
				if ((this._Mor_Code6 != value)) {
					this._Mor_Code6 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code7", DbType="Char(5)")]
		public string Mor_Code7 {
			get {
				return this._Mor_Code7;
			}
			set {
				if ((this._Mor_Code7 != value)) {
					this._Mor_Code7 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mor_Code8", DbType="Char(5)")]
		public string Mor_Code8 {
			get {
				return this._Mor_Code8;
			}
			set {
				if ((this._Mor_Code8 != value)) {
					this._Mor_Code8 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code1", DbType="Char(5)")]
		public string Mam_Code1 {
			get {
				return this._Mam_Code1;
			}
			set {
				if ((this._Mam_Code1 != value)) {
					this._Mam_Code1 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code2", DbType="Char(5)")]
		public string Mam_Code2 {
			get {
				return this._Mam_Code2;
			}
			set {
				if ((this._Mam_Code2 != value)) {
					this._Mam_Code2 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code3", DbType="Char(5)")]
		public string Mam_Code3 {
			get {
				return this._Mam_Code3;
			}
			set {
				if ((this._Mam_Code3 != value)) {
					this._Mam_Code3 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code4", DbType="Char(5)")]
		public string Mam_Code4 {
			get {
				return this._Mam_Code4;
			}
			set {
				if ((this._Mam_Code4 != value)) {
					this._Mam_Code4 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code5", DbType="Char(5)")]
		public string Mam_Code5 {
			get {
				return this._Mam_Code5;
			}
			set {
				if ((this._Mam_Code5 != value)) {
					this._Mam_Code5 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code6", DbType="Char(5)")]
		public string Mam_Code6 {
			get {
				return this._Mam_Code6;
			}
			set {
				if ((this._Mam_Code6 != value)) {
					this._Mam_Code6 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code7", DbType="Char(5)")]
		public string Mam_Code7 {
			get {
				return this._Mam_Code7;
			}
			set {
				if ((this._Mam_Code7 != value)) {
					this._Mam_Code7 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Mam_Code8", DbType="Char(5)")]
		public string Mam_Code8 {
			get {
				return this._Mam_Code8;
			}
			set {
				if ((this._Mam_Code8 != value)) {
					this._Mam_Code8 = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackGroundPic", DbType="Image", CanBeNull=true, UpdateCheck=UpdateCheck.Never)]
		public Binary BackGroundPic {
			get {
				return this._BackGroundPic;
			}
			set {
				if ((this._BackGroundPic != value)) {
					this._BackGroundPic = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BackGroundPicVisible", DbType="Bit")]
		public System.Nullable<bool> BackGroundPicVisible {
			get {
				return this._BackGroundPicVisible;
			}
			set {
				if ((this._BackGroundPicVisible != value)) {
					this._BackGroundPicVisible = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContinueDumping", DbType="Bit")]
		public System.Nullable<bool> ContinueDumping {
			get {
				return this._ContinueDumping;
			}
			set {
				if ((this._ContinueDumping != value)) {
					this._ContinueDumping = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timeout", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> Timeout {
			get {
				return this._Timeout;
			}
			set {
				if ((this._Timeout != value)) {
					this._Timeout = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddressURL", DbType="Char(100)")]
		public string AddressURL {
			get {
				return this._AddressURL;
			}
			set {
				if ((this._AddressURL != value)) {
					this._AddressURL = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextURL", DbType="Char(100)")]
		public string TextURL {
			get {
				return this._TextURL;
			}
			set {
				if ((this._TextURL != value)) {
					this._TextURL = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxServiceLate", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> MaxServiceLate {
			get {
				return this._MaxServiceLate;
			}
			set {
				if ((this._MaxServiceLate != value)) {
					this._MaxServiceLate = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxMor", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> MaxMor {
			get {
				return this._MaxMor;
			}
			set {
				if ((this._MaxMor != value)) {
					this._MaxMor = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxPresence", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> MaxPresence {
			get {
				return this._MaxPresence;
			}
			set {
				if ((this._MaxPresence != value)) {
					this._MaxPresence = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxAbsence", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> MaxAbsence {
			get {
				return this._MaxAbsence;
			}
			set {
				if ((this._MaxAbsence != value)) {
					this._MaxAbsence = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinAbsence", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> MinAbsence {
			get {
				return this._MinAbsence;
			}
			set {
				if ((this._MinAbsence != value)) {
					this._MinAbsence = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeforeEnter", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> BeforeEnter {
			get {
				return this._BeforeEnter;
			}
			set {
				if ((this._BeforeEnter != value)) {
					this._BeforeEnter = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AfterEnter", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> AfterEnter {
			get {
				return this._AfterEnter;
			}
			set {
				if ((this._AfterEnter != value)) {
					this._AfterEnter = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeforeExit", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> BeforeExit {
			get {
				return this._BeforeExit;
			}
			set {
				if ((this._BeforeExit != value)) {
					this._BeforeExit = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AfterExit", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> AfterExit {
			get {
				return this._AfterExit;
			}
			set {
				if ((this._AfterExit != value)) {
					this._AfterExit = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Exd", DbType="Char(50)")]
		public string Exd {
			get {
				return this._Exd;
			}
			set {
				if ((this._Exd != value)) {
					this._Exd = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MorTransfer", DbType="Char(1)")]
		public System.Nullable<char> MorTransfer {
			get {
				return this._MorTransfer;
			}
			set {
				if ((this._MorTransfer != value)) {
					this._MorTransfer = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MisTransfer", DbType="Char(1)")]
		public System.Nullable<char> MisTransfer {
			get {
				return this._MisTransfer;
			}
			set {
				if ((this._MisTransfer != value)) {
					this._MisTransfer = value;
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PReadInterval", DbType="Decimal(5,0)")]
		public System.Nullable<decimal> PReadInterval {
			get {
				return this._PReadInterval;
			}
			set {
				if ((this._PReadInterval != value)) {
					this._PReadInterval = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
