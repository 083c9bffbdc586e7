/// <summary>
/// Road piece exposing its current ground and obstacles.
/// </summary>
public interface IRoad{
    Ground CurrGround { get; set; }
    Obstacles CurrObstacles { get; set; }
}
