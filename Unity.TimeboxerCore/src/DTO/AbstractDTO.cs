using System;
using System.Collections.Generic;
using System.Reflection;

namespace Unity.TimeboxerCore.DTO
{
    /// <summary>
    /// DTOs are important for the following reasons
    /// 
    /// 1) To provide an immutable, non-attached version of Domain Entities (can't do things like change the Id or set Resources in a Task)
    /// 2) Exposed to the service tier for Timebox-less Task processing (Creating a dummy Timebox and then passing the TaskDTO to a TaskService.UpdateTask(TaskDTO...) will not be saved to the dummy timebox)
    /// 
    /// </summary>
    public class AbstractDTO
    {
        /// <summary>
        /// Set only by constructors; there is no setter, so a DTO's Id cannot change after
        /// creation.
        /// </summary>
        private int _id;

        public AbstractDTO(int id)
        {
            _id = id;
        }

        public AbstractDTO()
        {
            _id = 0;
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Value equality over every public property, Id included, using reflection. Null or a
        /// different runtime type falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            // For DTO Equality is comparing all of the types values
            if (obj == null || GetType() != obj.GetType())
                return base.Equals(obj);

            IList<PropertyInfo> myproperties = this.GetType().GetProperties();
            // Properties without a getter, or indexed properties, would throw from GetValue here.
            foreach (PropertyInfo prop in myproperties)
            {
                // Comparison through reflection
                if (!Object.Equals(prop.GetValue(this, null), prop.GetValue(obj, null)))
                    return false;               
            }

            return true;
        }

        /// <summary>
        /// Consistent with Equals: DTOs that are equal share the same Id, so they hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }


    }
}
