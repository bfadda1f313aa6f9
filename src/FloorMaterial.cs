/*
 * What a floor is made of, as set on each floor's FloorInfo.
 */
public enum FloorMaterial
{
    Concrete,
    Wood,
    Carpet,
    Tiles,
    Grass
}
