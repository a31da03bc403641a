/// <summary>
/// Menu string ids, which LanguageManager looks up by their names.
/// </summary>
public enum LocalizedStringID { None, Profiles, Enter_Name, WrongCharactersProfile, SameProfileName }
