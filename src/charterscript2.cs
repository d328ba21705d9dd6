/// <summary>
/// A CharterScript for a second path; listed after CharterScript on the same object.
/// </summary>
public class charterscript2 : CharterScript {
}
