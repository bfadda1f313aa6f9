/*
 * Catalogue record of a monitor.
 */
public class PartDescMonitorPerif : PartDesc
{
}
