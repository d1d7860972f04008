/// <summary>
/// What AndroidUtil._eventInterface reports to its listeners.
/// </summary>
enum AdType
{
    Active_showRate
}
