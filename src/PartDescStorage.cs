/*
 * Catalogue record of a storage drive: hard disk, SSD, M.2 or optical drive.
 */
public class PartDescStorage : PartDesc
{
}
