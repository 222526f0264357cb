/*
 * Domain entity holding a file path and the file's raw bytes, with virtual properties in the form
 * NHibernate uses for mapped classes.
 */
using System;

namespace Unity.TimeboxerCore.DomainEntities
{
    public class Attachment : AbstractDomainEntity
    {
        string _filePath;
        byte[] _fileData;

        public Attachment()
        {

        }

        public virtual string Path
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
            }
        }

        /// <summary>
        /// The byte array is stored and returned as given; it is not copied.
        /// </summary>
        public virtual byte[] Data
        {
            get
            {
                return _fileData;
            }
            set
            {
                _fileData = value;
            }
        }

        internal override DTO.AbstractDTO DTO
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
