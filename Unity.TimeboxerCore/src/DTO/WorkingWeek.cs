/*
 * Holds which days of the week are working days, one flag per day from Monday to Sunday. It
 * converts to and from a seven-character mask where '1' marks a working day. Passing ToString's
 * output back to the constructor rebuilds the same week.
 */
namespace Unity.TimeboxerCore.DTO
{
    public class WorkingWeek : AbstractDTO
    {
        #region Member Variables
        private bool _monday;
        private bool _tuesday;
        private bool _wednesday;
        private bool _thursday;
        private bool _friday;
        private bool _saturday;
        private bool _sunday;
        #endregion

        #region Construction
        /// <summary>
        /// Character i of the mask is day i, counting from Monday. Any character other than '1'
        /// means a non-working day. For example, "1111100" makes Monday to Friday working and the
        /// weekend off. A mask shorter than seven characters throws IndexOutOfRangeException, and
        /// characters after the seventh are ignored.
        /// </summary>
        public WorkingWeek(string mask)
        {
            _monday = (mask.ToCharArray()[0] == '1');
            _tuesday = (mask.ToCharArray()[1] == '1');
            _wednesday = (mask.ToCharArray()[2] == '1');
            _thursday = (mask.ToCharArray()[3] == '1');
            _friday = (mask.ToCharArray()[4] == '1');
            _saturday = (mask.ToCharArray()[5] == '1');
            _sunday = (mask.ToCharArray()[6] == '1');
        }
        #endregion

        #region Public Properties
        public bool Monday
        {
            get { return _monday; }
            set { _monday = value; }
        }

        public bool Tuesday
        {
            get { return _tuesday; }
            set { _tuesday = value; }
        }

        public bool Wednesday
        {
            get { return _wednesday; }
            set { _wednesday = value; }
        }

        public bool Thursday
        {
            get { return _thursday; }
            set { _thursday = value; }
        }

        public bool Friday
        {
            get { return _friday; }
            set { _friday = value; }
        }

        public bool Saturday
        {
            get { return _saturday; }
            set { _saturday = value; }
        }

        public bool Sunday
        {
            get { return _sunday; }
            set { _sunday = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes the flags back in the same Monday-to-Sunday order, so a week read from "1111100"
        /// returns "1111100".
        /// </summary>
        public override string ToString()
        {
            string mask = "";
            mask += (_monday) ? '1' : '0';
            mask += (_tuesday) ? '1' : '0';
            mask += (_wednesday) ? '1' : '0';
            mask += (_thursday) ? '1' : '0';
            mask += (_friday) ? '1' : '0';
            mask += (_saturday) ? '1' : '0';
            mask += (_sunday) ? '1' : '0';
            return mask;
        }
        #endregion
    }
}
