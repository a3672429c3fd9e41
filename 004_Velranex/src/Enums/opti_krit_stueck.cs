/// <summary>How piece articles of an order are grouped: by price alone or in optimized packaging units.</summary>
public enum opti_krit_stueck
{
    opti_krit_stueck_None = 0,
    opti_krit_stueck_PackUnit = 1,
}
