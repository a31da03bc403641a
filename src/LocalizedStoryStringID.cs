/// <summary>
/// Story string ids, looked up in the tables by their names.
/// </summary>
public enum LocalizedStoryStringID { Chap1_10_letter }
