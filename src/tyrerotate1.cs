/// <summary>
/// A tyrerotate for the cars whose wheels carry this one instead.
/// </summary>
public class tyrerotate1 : tyrerotate {
}
