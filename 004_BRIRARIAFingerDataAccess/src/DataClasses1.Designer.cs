namespace BRIRARIA.FingerDataAccess.WinKart {
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System;
    
    
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="BRIRARIA")]
    public partial class DataClasses1DataContext : System.Data.Linq.DataContext {
        
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        partial void OnCreated();
        
        public DataClasses1DataContext() : 
                base(global::BRIRARIA.FingerDataAccess.Properties.Settings.Default.BRIRARIAConnectionString, mappingSource) {
            OnCreated();
        }

        public DataClasses1DataContext(
                    string connect, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connect, mappingSource) {
            OnCreated();
        }

        public DataClasses1DataContext(string connect) : 
                base(connect, mappingSource) {
            OnCreated();
        }

        public DataClasses1DataContext(System.Data.IDbConnection connection) : 
                base(connection, mappingSource) {
            OnCreated();
        }

        public DataClasses1DataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource) {
            OnCreated();
        }

        public System.Data.Linq.Table<Person> People {
            get {
                return this.GetTable<Person>();
            }
        }

        public System.Data.Linq.Table<JobInfo> JobInfos {
            get {
                return this.GetTable<JobInfo>();
            }
        }

        public System.Data.Linq.Table<SYSTEM> SYSTEMs {
            get {
                return this.GetTable<SYSTEM>();
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Person")]
    public partial class Person : INotifyPropertyChanging, INotifyPropertyChanged {
        
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private string _PERNO;

        private string _FIRSTNAME;

        private string _LASTNAME;

        private string _SortLastName;

        private string _Ukind;

        private string _PwdP;

        private string _PwdA;

        private string _GrantP;

        private string _GrantA;

        private string _Theme;

        private string _userPermission;

        partial void OnCreated();
        partial void OnPERNOChanging(string value);
        partial void OnPERNOChanged();
        partial void OnFIRSTNAMEChanging(string value);
        partial void OnFIRSTNAMEChanged();
        partial void OnLASTNAMEChanging(string value);
        partial void OnLASTNAMEChanged();
        partial void OnSortLastNameChanging(string value);
        partial void OnSortLastNameChanged();
        partial void OnUkindChanging(string value);
        partial void OnUkindChanged();
        partial void OnPwdPChanging(string value);
        partial void OnPwdPChanged();
        partial void OnPwdAChanging(string value);
        partial void OnPwdAChanged();
        partial void OnGrantPChanging(string value);
        partial void OnGrantPChanged();
        partial void OnGrantAChanging(string value);
        partial void OnGrantAChanged();
        partial void OnThemeChanging(string value);
        partial void OnThemeChanged();
        partial void OnuserPermissionChanging(string value);
        partial void OnuserPermissionChanged();

        public Person() {
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PERNO", DbType="Char(8) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string PERNO {
            get {
                return this._PERNO;
            }
            set {
                if ((this._PERNO != value)) {
                    this.OnPERNOChanging(value);
                    this.SendPropertyChanging();
                    this._PERNO = value;
                    this.SendPropertyChanged("PERNO");
                    this.OnPERNOChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FIRSTNAME", DbType="Char(20)")]
        public string FIRSTNAME {
            get {
                return this._FIRSTNAME;
            }
            set {
                if ((this._FIRSTNAME != value)) {
                    this.OnFIRSTNAMEChanging(value);
                    this.SendPropertyChanging();
                    this._FIRSTNAME = value;
                    this.SendPropertyChanged("FIRSTNAME");
                    this.OnFIRSTNAMEChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LASTNAME", DbType="Char(30)")]
        public string LASTNAME {
            get {
                return this._LASTNAME;
            }
            set {
                if ((this._LASTNAME != value)) {
                    this.OnLASTNAMEChanging(value);
                    this.SendPropertyChanging();
                    this._LASTNAME = value;
                    this.SendPropertyChanged("LASTNAME");
                    this.OnLASTNAMEChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SortLastName", DbType="Char(30)")]
        public string SortLastName {
            get {
                return this._SortLastName;
            }
            set {
                if ((this._SortLastName != value)) {
                    this.OnSortLastNameChanging(value);
                    this.SendPropertyChanging();
                    this._SortLastName = value;
                    this.SendPropertyChanged("SortLastName");
                    this.OnSortLastNameChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ukind", DbType="Char(5)")]
        public string Ukind {
            get {
                return this._Ukind;
            }
            set {
                if ((this._Ukind != value)) {
                    this.OnUkindChanging(value);
                    this.SendPropertyChanging();
                    this._Ukind = value;
                    this.SendPropertyChanged("Ukind");
                    this.OnUkindChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PwdP", DbType="Char(10)")]
        public string PwdP {
            get {
                return this._PwdP;
            }
            set {
                if ((this._PwdP != value)) {
                    this.OnPwdPChanging(value);
                    this.SendPropertyChanging();
                    this._PwdP = value;
                    this.SendPropertyChanged("PwdP");
                    this.OnPwdPChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PwdA", DbType="Char(10)")]
        public string PwdA {
            get {
                return this._PwdA;
            }
            set {
                if ((this._PwdA != value)) {
                    this.OnPwdAChanging(value);
                    this.SendPropertyChanging();
                    this._PwdA = value;
                    this.SendPropertyChanged("PwdA");
                    this.OnPwdAChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GrantP", DbType="Char(100)")]
        public string GrantP {
            get {
                return this._GrantP;
            }
            set {
                if ((this._GrantP != value)) {
                    this.OnGrantPChanging(value);
                    this.SendPropertyChanging();
                    this._GrantP = value;
                    this.SendPropertyChanged("GrantP");
                    this.OnGrantPChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GrantA", DbType="Char(100)")]
        public string GrantA {
            get {
                return this._GrantA;
            }
            set {
                if ((this._GrantA != value)) {
                    this.OnGrantAChanging(value);
                    this.SendPropertyChanging();
                    this._GrantA = value;
                    this.SendPropertyChanged("GrantA");
                    this.OnGrantAChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Theme", DbType="Char(10) NOT NULL", CanBeNull=false)]
        public string Theme {
            get {
                return this._Theme;
            }
            set {
                if ((this._Theme != value)) {
                    this.OnThemeChanging(value);
                    this.SendPropertyChanging();
                    this._Theme = value;
                    this.SendPropertyChanged("Theme");
                    this.OnThemeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_userPermission", DbType="Char(100)")]
        public string userPermission {
            get {
                return this._userPermission;
            }
            set {
                if ((this._userPermission != value)) {
                    this.OnuserPermissionChanging(value);
                    this.SendPropertyChanging();
                    this._userPermission = value;
                    this.SendPropertyChanged("userPermission");
                    this.OnuserPermissionChanged();
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.JobInfo")]
    public partial class JobInfo : INotifyPropertyChanging, INotifyPropertyChanged {
        
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private string _PERNO;

        private System.Nullable<decimal> _BASE_PAY;

        private string _BEGINDATE;

        private string _DAFT_KAR;

        private string _DESCRIPT;

        private System.Nullable<decimal> _EMPLOYMENT;

        private string _ENDDATE;

        private string _INSURE_NO;

        private System.Nullable<decimal> _JOB;

        private System.Nullable<decimal> _MON_SRVD;

        private System.Nullable<decimal> _SERVICE;

        private System.Nullable<decimal> _TOTAL_PAY;

        private System.Nullable<decimal> _PositionCode;

        private System.Nullable<decimal> _Waiter_No;

        private System.Nullable<decimal> _Insure_Kind;

        private string _Account_No;

        private string _Group_;

        private string _Base;

        partial void OnCreated();
        partial void OnPERNOChanging(string value);
        partial void OnPERNOChanged();
        partial void OnBASE_PAYChanging(System.Nullable<decimal> value);
        partial void OnBASE_PAYChanged();
        partial void OnBEGINDATEChanging(string value);
        partial void OnBEGINDATEChanged();
        partial void OnDAFT_KARChanging(string value);
        partial void OnDAFT_KARChanged();
        partial void OnDESCRIPTChanging(string value);
        partial void OnDESCRIPTChanged();
        partial void OnEMPLOYMENTChanging(System.Nullable<decimal> value);
        partial void OnEMPLOYMENTChanged();
        partial void OnENDDATEChanging(string value);
        partial void OnENDDATEChanged();
        partial void OnINSURE_NOChanging(string value);
        partial void OnINSURE_NOChanged();
        partial void OnJOBChanging(System.Nullable<decimal> value);
        partial void OnJOBChanged();
        partial void OnMON_SRVDChanging(System.Nullable<decimal> value);
        partial void OnMON_SRVDChanged();
        partial void OnSERVICEChanging(System.Nullable<decimal> value);
        partial void OnSERVICEChanged();
        partial void OnTOTAL_PAYChanging(System.Nullable<decimal> value);
        partial void OnTOTAL_PAYChanged();
        partial void OnPositionCodeChanging(System.Nullable<decimal> value);
        partial void OnPositionCodeChanged();
        partial void OnWaiter_NoChanging(System.Nullable<decimal> value);
        partial void OnWaiter_NoChanged();
        partial void OnInsure_KindChanging(System.Nullable<decimal> value);
        partial void OnInsure_KindChanged();
        partial void OnAccount_NoChanging(string value);
        partial void OnAccount_NoChanged();
        partial void OnGroup_Changing(string value);
        partial void OnGroup_Changed();
        partial void OnBaseChanging(string value);
        partial void OnBaseChanged();

        public JobInfo() {
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PERNO", DbType="Char(8) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string PERNO {
            get {
                return this._PERNO;
            }
            set {
                if ((this._PERNO != value)) {
                    this.OnPERNOChanging(value);
                    this.SendPropertyChanging();
                    this._PERNO = value;
                    this.SendPropertyChanged("PERNO");
                    this.OnPERNOChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BASE_PAY", DbType="Decimal(10,0)")]
        public System.Nullable<decimal> BASE_PAY {
            get {
                return this._BASE_PAY;
            }
            set {
                if ((this._BASE_PAY != value)) {
                    this.OnBASE_PAYChanging(value);
                    this.SendPropertyChanging();
                    this._BASE_PAY = value;
                    this.SendPropertyChanged("BASE_PAY");
                    this.OnBASE_PAYChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BEGINDATE", DbType="Char(8)")]
        public string BEGINDATE {
            get {
                return this._BEGINDATE;
            }
            set {
                if ((this._BEGINDATE != value)) {
                    this.OnBEGINDATEChanging(value);
                    this.SendPropertyChanging();
                    this._BEGINDATE = value;
                    this.SendPropertyChanged("BEGINDATE");
                    this.OnBEGINDATEChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DAFT_KAR", DbType="Char(8)")]
        public string DAFT_KAR {
            get {
                return this._DAFT_KAR;
            }
            set {
                if ((this._DAFT_KAR != value)) {
                    this.OnDAFT_KARChanging(value);
                    this.SendPropertyChanging();
                    this._DAFT_KAR = value;
                    this.SendPropertyChanged("DAFT_KAR");
                    this.OnDAFT_KARChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DESCRIPT", DbType="Char(60)")]
        public string DESCRIPT {
            get {
                return this._DESCRIPT;
            }
            set {
                if ((this._DESCRIPT != value)) {
                    this.OnDESCRIPTChanging(value);
                    this.SendPropertyChanging();
                    this._DESCRIPT = value;
                    this.SendPropertyChanged("DESCRIPT");
                    this.OnDESCRIPTChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EMPLOYMENT", DbType="Decimal(6,0)")]
        public System.Nullable<decimal> EMPLOYMENT {
            get {
                return this._EMPLOYMENT;
            }
            set {
                if ((this._EMPLOYMENT != value)) {
                    this.OnEMPLOYMENTChanging(value);
                    this.SendPropertyChanging();
                    this._EMPLOYMENT = value;
                    this.SendPropertyChanged("EMPLOYMENT");
                    this.OnEMPLOYMENTChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ENDDATE", DbType="Char(8)")]
        public string ENDDATE {
            get {
                return this._ENDDATE;
            }
            set {
                if ((this._ENDDATE != value)) {
                    this.OnENDDATEChanging(value);
                    this.SendPropertyChanging();
                    this._ENDDATE = value;
                    this.SendPropertyChanged("ENDDATE");
                    this.OnENDDATEChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_INSURE_NO", DbType="Char(15)")]
        public string INSURE_NO {
            get {
                return this._INSURE_NO;
            }
            set {
                if ((this._INSURE_NO != value)) {
                    this.OnINSURE_NOChanging(value);
                    this.SendPropertyChanging();
                    this._INSURE_NO = value;
                    this.SendPropertyChanged("INSURE_NO");
                    this.OnINSURE_NOChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_JOB", DbType="Decimal(6,0)")]
        public System.Nullable<decimal> JOB {
            get {
                return this._JOB;
            }
            set {
                if ((this._JOB != value)) {
                    this.OnJOBChanging(value);
                    this.SendPropertyChanging();
                    this._JOB = value;
                    this.SendPropertyChanged("JOB");
                    this.OnJOBChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MON_SRVD", DbType="Decimal(6,0)")]
        public System.Nullable<decimal> MON_SRVD {
            get {
                return this._MON_SRVD;
            }
            set {
                if ((this._MON_SRVD != value)) {
                    this.OnMON_SRVDChanging(value);
                    this.SendPropertyChanging();
                    this._MON_SRVD = value;
                    this.SendPropertyChanged("MON_SRVD");
                    this.OnMON_SRVDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SERVICE", DbType="Decimal(6,0)")]
        public System.Nullable<decimal> SERVICE {
            get {
                return this._SERVICE;
            }
            set {
                if ((this._SERVICE != value)) {
                    this.OnSERVICEChanging(value);
                    this.SendPropertyChanging();
                    this._SERVICE = value;
                    this.SendPropertyChanged("SERVICE");
                    this.OnSERVICEChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TOTAL_PAY", DbType="Decimal(10,0)")]
        public System.Nullable<decimal> TOTAL_PAY {
            get {
                return this._TOTAL_PAY;
            }
            set {
                if ((this._TOTAL_PAY != value)) {
                    this.OnTOTAL_PAYChanging(value);
                    this.SendPropertyChanging();
                    this._TOTAL_PAY = value;
                    this.SendPropertyChanged("TOTAL_PAY");
                    this.OnTOTAL_PAYChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PositionCode", DbType="Decimal(6,0)")]
        public System.Nullable<decimal> PositionCode {
            get {
                return this._PositionCode;
            }
            set {
                if ((this._PositionCode != value)) {
                    this.OnPositionCodeChanging(value);
                    this.SendPropertyChanging();
                    this._PositionCode = value;
                    this.SendPropertyChanged("PositionCode");
                    this.OnPositionCodeChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Waiter_No", DbType="Decimal(15,0)")]
        public System.Nullable<decimal> Waiter_No {
            get {
                return this._Waiter_No;
            }
            set {
                if ((this._Waiter_No != value)) {
                    this.OnWaiter_NoChanging(value);
                    this.SendPropertyChanging();
                    this._Waiter_No = value;
                    this.SendPropertyChanged("Waiter_No");
                    this.OnWaiter_NoChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Insure_Kind", DbType="Decimal(6,0)")]
        public System.Nullable<decimal> Insure_Kind {
            get {
                return this._Insure_Kind;
            }
            set {
                if ((this._Insure_Kind != value)) {
                    this.OnInsure_KindChanging(value);
                    this.SendPropertyChanging();
                    this._Insure_Kind = value;
                    this.SendPropertyChanged("Insure_Kind");
                    this.OnInsure_KindChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Account_No", DbType="Char(20)")]
        public string Account_No {
            get {
                return this._Account_No;
            }
            set {
                if ((this._Account_No != value)) {
                    this.OnAccount_NoChanging(value);
                    this.SendPropertyChanging();
                    this._Account_No = value;
                    this.SendPropertyChanged("Account_No");
                    this.OnAccount_NoChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Group_", DbType="Char(30)")]
        public string Group_ {
            get {
                return this._Group_;
            }
            set {
                if ((this._Group_ != value)) {
                    this.OnGroup_Changing(value);
                    this.SendPropertyChanging();
                    this._Group_ = value;
                    this.SendPropertyChanged("Group_");
                    this.OnGroup_Changed();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Base", DbType="Char(30)")]
        public string Base {
            get {
                return this._Base;
            }
            set {
                if ((this._Base != value)) {
                    this.OnBaseChanging(value);
                    this.SendPropertyChanging();
                    this._Base = value;
                    this.SendPropertyChanged("Base");
                    this.OnBaseChanged();
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void SendPropertyChanging() {
            if ((this.PropertyChanging != null)) {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            if ((this.PropertyChanged != null)) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
#pragma warning restore 1591
