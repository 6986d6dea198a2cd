/// <summary>
/// Global constant string identifiers for five achievements, usable without the EduUtils Android
/// namespace.
/// </summary>
public static class GPGSIds {
public const string achievement_achiv2 = "ACHIEVEMENT_ID_2";
public const string achievement_achiv3 = "ACHIEVEMENT_ID_3";
public const string achievement_achiv4 = "ACHIEVEMENT_ID_4";
public const string achievement_achiv5 = "ACHIEVEMENT_ID_5";
public const string achievement_achiv1 = "ACHIEVEMENT_ID_1";
}
