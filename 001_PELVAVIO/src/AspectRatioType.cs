/// <summary>
/// Unkown is 0, so an unset field reads as undetermined.
/// </summary>
public enum AspectRatioType
{
    Unkown, //cannot determine because device name is unknown or resolution has strange aspect ratio
    Ratio4to3, //e.g. iPad 2
    Ratio16to10, //e.g. iPad Pro -> must be 4 digits + not iPad3,x or iPad4,x
    Ratio16to9 //e.g. iPad 3, Retina Phones
}
