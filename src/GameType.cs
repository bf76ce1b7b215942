/// <summary>
/// Endless runs and story missions; Mission is another name for Story.
/// </summary>
public enum GameType
{
    Endless,
    Story,
    Mission = Story
}
