/// <summary>
/// Plain record of a building's id, name and width, stored in StaticData's BuildingInfo map.
/// </summary>
public class BuildingInfo
{
    public int id;
    public string name;
    public float width;
}
