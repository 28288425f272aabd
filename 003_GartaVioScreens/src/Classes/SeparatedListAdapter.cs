using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace GartaVio.Classes
{
    /// <summary>
    /// One list made of sections, each a header row followed by the rows of its own adapter.
    /// Positions count the header rows too. Two sections may have the same header text.
    /// </summary>
    public class SeparatedListAdapter : BaseAdapter
    {
        private const int TypeSectionHeader = 0;
        private readonly List<KeyValuePair<string, BaseAdapter>> _sections = new List<KeyValuePair<string, BaseAdapter>>();
        private readonly ArrayAdapter<string> _headers;

        /// <summary>
        /// headerLayoutResId is the header row layout, a TextView.
        /// </summary>
        public SeparatedListAdapter(Context context, int headerLayoutResId)
        {
            _headers = new ArrayAdapter<string>(context, headerLayoutResId, new List<string>());
        }

        public void AddSection(string header, BaseAdapter adapter)
        {
            _headers.Add(header);
            _sections.Add(new KeyValuePair<string, BaseAdapter>(header, adapter));
        }

        public override int Count => _sections.Sum(section => section.Value.Count + 1);

        public override int ViewTypeCount => 1 + _sections.Sum(section => section.Value.ViewTypeCount);

        /// <summary>
        /// Finds the section of a position and the position within it: -1 for its header.
        /// </summary>
        private int Locate(int position, out int sectionPosition)
        {
            for (var index = 0; index < _sections.Count; index++)
            {
                var size = _sections[index].Value.Count + 1;
                if (position < size)
                {
                    sectionPosition = position - 1;
                    return index;
                }
                position -= size;
            }
            sectionPosition = -1;
            return -1;
        }

        /// <summary>
        /// The header text for a header row; otherwise the row's own item from its section's adapter.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            var index = Locate(position, out var sectionPosition);
            if (index < 0)
            {
                return null;
            }
            return sectionPosition < 0 ? ((ArrayAdapter)_headers).GetItem(index) : _sections[index].Value.GetItem(sectionPosition);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            var index = Locate(position, out var sectionPosition);
            if (sectionPosition < 0)
            {
                return TypeSectionHeader;
            }
            var type = 1 + _sections.Take(index).Sum(section => section.Value.ViewTypeCount);
            return type + _sections[index].Value.GetItemViewType(sectionPosition);
        }

        public override bool AreAllItemsEnabled()
        {
            return false;
        }

        /// <summary>
        /// Headers can't be tapped; rows are as their own adapter says.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            var index = Locate(position, out var sectionPosition);
            return sectionPosition >= 0 && _sections[index].Value.IsEnabled(sectionPosition);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var index = Locate(position, out var sectionPosition);
            return sectionPosition < 0 ? _headers.GetView(index, convertView, parent) : _sections[index].Value.GetView(sectionPosition, convertView, parent);
        }
    }
}
