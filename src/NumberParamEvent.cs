/// <summary>
/// Event carrying one number, such as the damage taken or the resource used.
/// </summary>
public delegate void NumberParamEvent(float value);
