/*
 * The level scene's path visuals, one PathObject per path, indexed like GameControl's paths.
 */
public class PathManager : BaseSingleton<PathManager>
{
    public PathObject[] Paths;
}
