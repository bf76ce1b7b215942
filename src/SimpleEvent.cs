/// <summary>
/// Event without arguments, such as a unit's death or an objective's completion.
/// </summary>
public delegate void SimpleEvent();
