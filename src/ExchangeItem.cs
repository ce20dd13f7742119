/// <summary>
/// Two plain data holders: an exchangeable item with its price, and a friend mail carrying a gift.
/// </summary>
public class ExchangeItem
{
    public string name;
    public string type;
    public int price;
}
public class FriendMail
{

    public string name;
    public string description;
    public string giftType;
    public int giftCount;
}
