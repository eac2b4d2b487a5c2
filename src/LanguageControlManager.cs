/// <summary>
/// Current text language. The shipped label table is English.
/// </summary>
public class LanguageControlManager
{
    public LanguageEnum mLanguageEnumCur = LanguageEnum.LanguageEnumEnglishSanguo;
}
