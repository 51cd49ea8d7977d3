namespace Pos_Move
{
    /// <summary>
    /// The day totals report on 56 mm roll paper: the 76 mm version on a 560 page with 20 side
    /// margins, so every block is cut to 520 (52 mm).
    /// </summary>
    public class repDayTotals56 : repDayTotals76
    {
        public repDayTotals56() : base(560, 20)
        {
        }
    }
}
