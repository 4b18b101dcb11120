/// <summary>
/// Named steps of levelDifficult (0..3, as GetTeethCount counts them). Constants rather than an
/// enum, because the games switch over the int itself.
/// </summary>
public static class LEVEL_DIFFICULT_TYPE
{
	public const int easy = 0;
	public const int medium = 1;
}
