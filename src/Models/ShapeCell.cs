using RouletteGames.Enums;

namespace RouletteGames.Models
{
    public class ShapeCell
    {
        public TypeShapeCell Type { get; set; }

        // Android image names are lower case.
        public string Source => Type.ToString().ToLower() + ".png";
    }
}
