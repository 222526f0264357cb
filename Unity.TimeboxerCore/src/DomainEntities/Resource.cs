/*
 * Represents a person or asset that can be committed to timeboxes. It starts active, with empty
 * names and an empty commitments list, and its DTO exposes only the id and full name.
 */
using System.Collections;

namespace Unity.TimeboxerCore.DomainEntities
{
	/// <summary>
	/// Summary description for Resource.
	/// </summary>
	public class Resource : AbstractDomainEntity
	{
		public Resource()
		{
            _active = true;
			_fullName = "";
            _shortName = "";
            this._commitments = new System.Collections.Generic.List<object>();
		}

		/// <summary>
		/// This constructor chains to the default one, so the other fields are initialised before
		/// the full name is set.
		/// </summary>
		public Resource(string fullName) : this()
		{
			this._fullName = fullName;
		}

        public virtual bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public virtual string FullName
		{
			get {return this._fullName;}
			set {this._fullName = value;}
		}

		public virtual IList Commitments
		{
			get {return this._commitments;}
			set {this._commitments = value;}
		}

        internal override Unity.TimeboxerCore.DTO.AbstractDTO DTO
        {
            get { return new Unity.TimeboxerCore.DTO.ResourceDTO(this.Id, this.FullName); }
        }

        private bool            _active;
        private string			_fullName;
        private string			_shortName;
        private IList			_commitments;
	}
}
