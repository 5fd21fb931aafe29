// Stand-in for Prime31's FacebookSessionDefaultAudience: who a publish permission lets posts reach.
public enum FacebookSessionDefaultAudience
{
    Everyone
}
