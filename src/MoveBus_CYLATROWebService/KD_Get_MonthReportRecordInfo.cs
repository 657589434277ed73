/*
 * Holds one report row as a [Serializable] object: an id, name, type and date, a set of nullable
 * counts and three nullable decimal values, each in its own private field behind a pass-through
 * property. The decimal members are stored as given, not computed from the counts, so a row can
 * carry decimal values that do not match its counts.
 */
namespace MoveBus
{
    using System;

    [Serializable]
    public class KD_Get_MonthReportRecordInfo
    {
        /// <summary>
        /// Emp_Id is nullable, so a row with no id keeps null rather than 0.
        /// </summary>
        private int? _emp_id;
        private string _name;
        /// <summary>
        /// Type is a nullable int, and no set of allowed values is enforced.
        /// </summary>
        private int? _type;
        private DateTime? _date;
        /// <summary>
        /// The counts are independent nullable ints; nothing here checks, for example, that
        /// OnLineVehCount stays at or below VehCount.
        /// </summary>
        private int? _vehcount;
        private int? _yyvehcount;
        private int? _onlinevehcount;
        private int? _locatevehcount;
        private int? _alarmcount;
        private int? _checkalarmcount;
        /// <summary>
        /// Nullable decimals: decimal keeps exact digits, so a value such as 0.95 is stored without
        /// binary rounding, and null marks a value that was not supplied.
        /// </summary>
        private decimal? _onlinelv;
        private decimal? _locatelv;
        /// <summary>
        /// Like the other two decimals, CheckAlarmLv is not computed from AlarmCount or
        /// CheckAlarmCount anywhere in this class, so a zero count causes no division inside it.
        /// </summary>
        private decimal? _checkalarmlv;

        public int? Emp_Id
        {
            get
            {
                return this._emp_id;
            }
            set
            {
                this._emp_id = value;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public int? Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public DateTime? Date
        {
            get
            {
                return this._date;
            }
            set
            {
                this._date = value;
            }
        }

        public int? VehCount
        {
            get
            {
                return this._vehcount;
            }
            set
            {
                this._vehcount = value;
            }
        }

        public int? YYVehCount
        {
            get
            {
                return this._yyvehcount;
            }
            set
            {
                this._yyvehcount = value;
            }
        }

        public int? OnLineVehCount
        {
            get
            {
                return this._onlinevehcount;
            }
            set
            {
                this._onlinevehcount = value;
            }
        }

        public int? LocateVehCount
        {
            get
            {
                return this._locatevehcount;
            }
            set
            {
                this._locatevehcount = value;
            }
        }

        public int? AlarmCount
        {
            get
            {
                return this._alarmcount;
            }
            set
            {
                this._alarmcount = value;
            }
        }

        public int? CheckAlarmCount
        {
            get
            {
                return this._checkalarmcount;
            }
            set
            {
                this._checkalarmcount = value;
            }
        }

        public decimal? OnlineLv
        {
            get
            {
                return this._onlinelv;
            }
            set
            {
                this._onlinelv = value;
            }
        }

        public decimal? LocateLv
        {
            get
            {
                return this._locatelv;
            }
            set
            {
                this._locatelv = value;
            }
        }

        public decimal? CheckAlarmLv
        {
            get
            {
                return this._checkalarmlv;
            }
            set
            {
                this._checkalarmlv = value;
            }
        }
    }
}
