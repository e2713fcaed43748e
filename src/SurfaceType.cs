public enum SurfaceType
{
	Grass,
	Dirt,
	Wood,
	Concrete
}
