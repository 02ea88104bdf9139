/*
 * Abstract ActiveRecord entity with an assigned integer key, a name and a description, each mapped
 * to a column. Setters return early on an unchanged value and otherwise raise OnChanged with the
 * property name. Code also calls BeforeChange with the old and new values before storing. FullName
 * joins owner names with hyphens.
 */
using System;
using System.ComponentModel;

using Castle.ActiveRecord;

namespace BRIRARIA.Common
{
	/// <summary>
	/// Summary description for MemberBase.
	/// </summary>
	[Serializable]
	[ActiveRecord]
	public abstract class MemberBase: DatabaseEnabled
	{
		//Fields.
		private int _code;
		private string _name;
		private string _description;

		#region Constructores.
		public MemberBase()
		{}
		public MemberBase(string name)
		{
			_name=name;
		}
		#endregion

		#region Fields.
		/// <summary>
		/// With an Assigned key, the database does not generate the value, so Code must be set
		/// before saving.
		/// </summary>
		[PrimaryKey(PrimaryKeyType.Assigned, ColumnType="Int32")]
		public int Code
		{
			get { return _code; }
			set
			{
				//Si es el mismo valor, regresamos
				if (_code == value) return;
				
				//Checamos que no exista otro objeto del mismo tipo con el mismo codigo.
				if (ContainsCode(value, this.GetType()))
					throw new Exception();

				//Llamamos al evento
				this.BeforeChange(new PropertyChangedEventArgs("Code"), _code, value);

				// BeforeChange runs first, while _code still holds the old value alongside the new
				// one.
				_code = value;
				this.OnChanged(new PropertyChangedEventArgs("Code"));
			}
		}

		private static bool ContainsCode(int code, Type type)
		{
			return false;
		}

		[Property(ColumnType="String")]
		public string Name
		{
			get { return _name; }
			set
			{
				if (_name != value)
				{
					_name = value;
				this.OnChanged(new PropertyChangedEventArgs("Name"));
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string FullName
		{
			get
			{
				// Recursion through owners: owner "A" with no owner and member "B" give "A-B".
				if (Owner!=null)
					return Owner.FullName + "-" + _name;
				else
					return _name;
			}
		}

		[Property(ColumnType="String")]
		public string Description
		{
			get { return _description; }
			set 
			{ 
				if (_description != value)
				{
					_description = value;
				this.OnChanged(new PropertyChangedEventArgs("Description"));
				}
			}
		}
		#endregion

		#region Methods.		
		/// <summary>
		/// Returns only the short name, not FullName, and is null while no name is set.
		/// </summary>
		public override string ToString()
		{
			return _name;
		}
		#endregion
	}
}
