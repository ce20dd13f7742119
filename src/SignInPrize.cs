/// <summary>
/// Plain pair of a prize type identifier string and a count.
/// </summary>
public class  SignInPrize
{
    public string prizeTypeNumber;
    public int count;
}
