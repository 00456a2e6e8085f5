namespace cn5apinet
{
    /// <summary>
    /// The enum names are written straight into URLs through ToString, so renaming a member changes
    /// the paths it produces.
    /// </summary>
    public enum LANG
    {
        es,
        en,
        fr,
        hu,
        it,
        ja,
        ko,
        nl,
        pt
    }

    public enum DIRECTION
    {
        all,
        forward,
        backward
    }
    /// <summary>
    /// Factual Knowledge.
    /// </summary>
    public enum Things
    {
        IsA,
        PartOf,
        HasProperty,
        DefinedAs,
        MadeOf,
        HasA
    }
    /// <summary>
    /// This categorizes phrases that describe where something or someone is or is likely to be found.
    /// </summary>
    public enum Spatial
    {
        LocatedNear,
        ObstructedBy,
        AtLocation
    }
    /// <summary>
    /// Relationships between events
    /// </summary>
    public enum Events
    {
        HasSubevent,
        HasFirstSubevent,
        HasLastSubevent,
        HasPrerequisite,
        CreatedBy
    }
    // agent properties
    public enum Agents
    {
        CapableOf
    }
    public enum Functional
    {
        ReceivesAction,
        UsedFor,
        SymbolOf
    }
    public enum Causal
    {
        Causes,
        CausesDesire
    }
    public enum Affective
    {
        MotivatedByGoal,
        Desires
    }
}
