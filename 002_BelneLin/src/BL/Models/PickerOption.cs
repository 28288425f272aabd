/*
 * Holds one picker choice. CommentRequired is nullable, so it can be unset as well as true or
 * false.
 */
namespace BelneLin.BL.Models
{
    public class PickerOption
    {
        public string OptionID { get; set; }
        public string DisplayText { get; set; }
        public string OutputText { get; set; }
        public bool? CommentRequired { get; set; }
        public bool HasComment { get; set; }
    }
}
