// Stands in for the ad banner: an ad service isn't rebuilt here, so no banner ever shows.
public class MBanner
{
    public static int height = 0;
}
