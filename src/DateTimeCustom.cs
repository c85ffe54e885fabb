using System;

namespace IxriRex.AlteaSlots
{
    /// <summary>
    /// A date setting kept in IdsSetting; none of its values is read.
    /// </summary>
    [Serializable]
    public class DateTimeCustom
    {
    }
}
