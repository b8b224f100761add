/*
 * Eight slot symbols; ShapeCell lowercases each name into its image file name.
 */
namespace RouletteGames.Enums
{
    public enum TypeShapeCell
    {
        Cherry,
        Lemon,
        Orange,
        Plum,
        Grape,
        Watermelon,
        Bell,
        Seven
    }
}
