/// <summary>
/// Boss levels count destroyed eyes instead of saved persons.
/// </summary>
public enum LevelType
{
	protests,
	boss
}
