/// <summary>
/// Names the two spider kinds, Move and DetectMove, as one closed set.
/// </summary>
public enum SpiderType
{
	Move,
	DetectMove
}
