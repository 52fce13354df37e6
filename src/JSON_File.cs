/// <summary>
/// Base of the classes kept from the web server's JSON replies (ServerData). ServerData loads and
/// saves its own fields, so nothing is needed here.
/// </summary>
public class JSON_File
{
}
