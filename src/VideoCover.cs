// The type of ContentManager's unused cVideo field; the cover itself goes on VideoAn's material.
public class VideoCover {
}
