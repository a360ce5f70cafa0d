/// <summary>
/// Plain friend record holding string id, name and gender.
/// </summary>
public class myFriend {

    public string id;
    public string name;
    public string gender;
}
