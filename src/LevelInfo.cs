/// <summary>
/// One level's saved progress: state 0 to 3, three star values summed for display, and an unlock
/// price.
/// </summary>
public class LevelInfo
{
    public string name { get; set; }


    public int state { get; set; }//state = 0（未开启） 1（可开启） 2（已开启，未通过） 3（已通过）

    public int star1 { get; set; }
    public int star2 { get; set; }
    public int star3 { get; set; }

    public int price { get; set; }
}
