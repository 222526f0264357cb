/*
 * Carries a resource's full name between tiers as a DTO. The public constructors give Id 0, the
 * internal one keeps a supplied Id, and FullName can still be changed after construction.
 */
using System;
using Unity.TimeboxerCore.DomainEntities;

namespace Unity.TimeboxerCore.DTO
{
    public class ResourceDTO : AbstractDTO
    {
        private String _fullName;

        private String _shortName;
        
        public ResourceDTO()
            : base(0)
        {
            _fullName = "";
            _shortName = "";
        }

        internal ResourceDTO(int id, String fullName)
            : base(id)
        {
            _fullName = fullName;
        }

        public ResourceDTO(String fullName)
            : this()
        {
            _fullName = fullName;
        }

        public String FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
            }
        }


    }
}
