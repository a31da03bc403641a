/// <summary>
/// The powers a units bar can offer; each member's name becomes its button's name.
/// </summary>
public enum PowerType { RainOfSteel, Reinforce, SlayThemAll, Sustain }
