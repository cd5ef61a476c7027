//ID	Price	Name	Speed	Acceleration	HandLing	Oil	Mo

public class PlayerInfo
{
    public int id;
    public string name;
    public string price;
    public float speed;
    public float acceleration;
    public float handLing;
    public float moveSpeed;
    public float oil;
}
