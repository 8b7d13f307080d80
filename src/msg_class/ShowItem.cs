namespace msg_class {
    /// <summary>
    /// A season reward item and how many of it: an itemdata under the name the season data uses.
    /// </summary>
    public class ShowItem : itemdata {
    }
}
