// The direction of a swipe on the how-to slides.
public enum Swipe { None, Up, Down, Left, Right }
