/// <summary>
/// The side a unit or pickup belongs to.
/// </summary>
public enum Affinity
{
    Player,
    Enemy
}
