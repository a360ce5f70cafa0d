/// <summary>
/// Holds the base, upload and download server addresses as public string fields.
/// </summary>
public class GlobelServer {

    public string baseUrl = "http://game-server.example/index.php/site/";
    public string uploadUrl = "http://game-server.example/index.php/Site/uploadXML/";
    public string downUrl = "http://game-server.example/index.php/Site/download/";
}
