// HarvestingFruit: no script of this project belongs to it, so the scene holds only a camera.
public static class HarvestingFruitScene
{
    public const string Name = "HarvestingFruit";

    public static void Build()
    {
        Make.Camera();
    }
}
