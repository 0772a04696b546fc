using System;

namespace IxsaNor
{
    /// <summary>
    /// EtherCAT Slaves Information (PDO_TYPE)
    /// </summary>
    [Serializable]
    public enum ECAT_PDO_TYPE : int
    {
        /// <summary>
        /// TPDO takes the value 1 implicitly. Native code passes these as raw int values, so the
        /// order must not change.
        /// </summary>
        RPDO = 0, TPDO
    }
}
