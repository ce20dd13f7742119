/// <summary>
/// Marks a class that Serializer writes and reads field by field. Serializer finds it by this name,
/// so it must stay an interface called Serializable.
/// </summary>
public interface Serializable
{
}
