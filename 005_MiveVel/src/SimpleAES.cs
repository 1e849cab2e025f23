/*
 * Type of SmallFeature_Extensions.simpleAES, a field nothing sets or reads.
 */
public class SimpleAES
{
}
