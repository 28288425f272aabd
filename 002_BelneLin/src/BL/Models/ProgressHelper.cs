/*
 * Builds a progress-note paragraph from templates of selectable phrases, with one template set per
 * service type. The templates are loaded from, and saved to, a JSON file in the documents folder.
 * Setup clears every selection and picks the set for one service type; items are then marked
 * selected, and GenerateProgressOutput turns the picks into sentences. Checkbox and Accordion
 * templates merge picked values that share a sentence start into one sentence. A Slider template
 * writes one sentence around the Accuracy number. Setup must run before GenerateProgressOutput,
 * since it fills Templates and the student name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using BelneLin.Helpers;

namespace BelneLin.BL.Models
{
    public class ProgressHelper
    {
        /// <summary>
        /// ProgressTemplate.type is matched against these three names exactly, and any other type
        /// adds nothing to the output.
        /// </summary>
        public const string Accordion = "Accordion";
        public const string Checkbox = "Checkbox";
        public const string Slider = "Slider";
        public Dictionary<string, ProgressTemplate[]> ProgressTemplates { get; set; }
        /// <summary>
        /// This property is private, so JSON serialization leaves it out. A copy or a reloaded
        /// helper has no name until Setup runs again.
        /// </summary>
        string StudentsName { get; set; }

        public ProgressTemplate[] Templates { get; set; }

        public int Accuracy { get; set; }

        public ProgressHelper(Dictionary<string, ProgressTemplate[]> data)
        {
            ProgressTemplates = data;
        }
        public ProgressHelper Copy()
        {
            // The round trip gives a deep copy, so selections made on the copy do not touch this
            // helper. Shared references are not kept, so in the copy Templates no longer points
            // into ProgressTemplates.
            return JsonConvert.DeserializeObject<ProgressHelper>(JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// Check this before Setup or GetProgressTemplates, which index the dictionary directly and
        /// throw KeyNotFoundException for an unknown service type.
        /// </summary>
        public bool HasTemplate(string serviceType)
        {
            return ProgressTemplates != null && ProgressTemplates.ContainsKey(serviceType);
        }

        public void Setup(string studentsName, string serviceType)
        {
            // Selections are cleared for every service type, not just the one being picked. An
            // item with sub-items has only its sub-items cleared, and its own flag stays as it
            // was. Every top-level item needs an array, even an empty one, because Length is read.
            var allItems = from x in ProgressTemplates.Values
                           from template in x
                           from item in template.items
                           select item;
            foreach (var item in allItems)
            {
                if (item.items.Length != 0)
                {
                    foreach (var ti in item.items)
                    {
                        ti.selected = false;
                    }
                }
                else
                {
                    item.selected = false;
                }
            }
            StudentsName = studentsName;
            Templates = ProgressTemplates[serviceType];
        }

        public string GenerateProgressOutput()
        {
            // Output follows outNum, not the order of the array.
            var templates = from x in Templates
                            orderby x.outNum
                            select x;

            var sb = new StringBuilder();

            foreach (var progressTemplate in templates)
            {
                switch (progressTemplate.type)
                {
                    case Checkbox:
                        var checkedItems = progressTemplate.items.Where(x => x.selected);
                        sb.Append(ParagraphFromSelectedItems(checkedItems));
                        break;
                    case Accordion:
                        var selectedItems = (from x in progressTemplate.items
                                             from ti in x.items
                                             where ti.selected
                                             select ti);
                        sb.Append(ParagraphFromSelectedItems(selectedItems));
                        break;
                    case Slider:
                        // The Slider sentence wraps Accuracy in the first item's start and end
                        // text: "##SName## answered", 80 and "% of trials" give "##SName##
                        // answered 80 % of trials". First throws when the template has no items,
                        // and no line break follows the sentence.
                        var item = progressTemplate.items.First();
                        sb.AppendFormat("{0} {1} {2}", item.senStart, Accuracy, item.senEnd);
                        break;
                    default:
                        break;
                }

            }

            // The name is swapped in last, across all sentences at once, so the capitalizing done
            // per sentence never touches it.
            return sb.Replace("##SName##", StudentsName).ToString();
        }

        private string ParagraphFromSelectedItems(IEnumerable<ProgressTemplateItem> items)
        {
            // Items that share the same senStart merge into one sentence, and the group takes the
            // senEnd of its first item.
            var sections = new Dictionary<string, ProgressHelperOutputItem>();
            var sb = new StringBuilder();
            foreach (var item in items)
            {
                var sentenceStart = item.senStart;
                if (sections.ContainsKey(sentenceStart))
                {
                    sections[sentenceStart].SentenceMiddle.Add(item.value);
                }
                else
                {
                    sections.Add(sentenceStart, new ProgressHelperOutputItem
                    {
                        SentenceStart = sentenceStart,
                        SentenceEnd = item.senEnd,
                        SentenceMiddle = new List<string>() { item.value }
                    });
                }
            }

            foreach (var sentence in sections.Values)
            {
                // For example, the values "count" and "sort" under "##SName## #was# able to"
                // become one sentence with "were" in place of "#was#", while a single value keeps
                // "was". The result is then trimmed and its first letter made upper case.
                var constructedSentence = $"{sentence.SentenceStart} {sentence.SentenceMiddle.ToArray().SentenceJoin()} {sentence.SentenceEnd}";
                constructedSentence = constructedSentence.Replace("#was#", (sentence.SentenceMiddle.Count > 1 ? "were" : "was")).Trim();

                constructedSentence = char.ToUpper(constructedSentence[0]) + constructedSentence.Substring(1);

                sb.AppendLine(constructedSentence);
                // Each sentence is followed by a blank line, which separates sentences in the
                // output.
                if (constructedSentence.Length > 0)
                {
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        public static bool Exists()
        {
            return File.Exists(ProgressHelperFileLocation());
        }
        public static ProgressHelper Load()
        {

            if (File.Exists(ProgressHelperFileLocation()))
            {
                using (var sr = new StreamReader(ProgressHelperFileLocation()))
                {
                    var progressHelper = JsonConvert.DeserializeObject<ProgressHelper>(sr.ReadToEnd());
                    // A file whose ProgressTemplates is null counts as missing, so Load returns
                    // null in that case too.
                    if (progressHelper.ProgressTemplates != null)
                        return progressHelper;
                }
            }

            return null;
        }
        
        public ProgressTemplate[] GetProgressTemplates(string serviceType)
        {
            return ProgressTemplates[serviceType];
        }
        
        public void Save()
        {
            // Saves the whole helper, including current selections and Accuracy, and overwrites
            // the file.
            using (var sw = new StreamWriter(ProgressHelperFileLocation(), false))
            {
                sw.WriteLine(JsonConvert.SerializeObject(this));
            }
        }
        private static string ProgressHelperFileLocation()
        {

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "progressHelperData.json");
        }

        private class ProgressHelperOutputItem
        {
            public string SentenceStart { get; set; }
            public List<string> SentenceMiddle { get; set; }
            public string SentenceEnd { get; set; }
        }
    }

    public class ProgressTemplate
    {
        public int stepNum { get; set; }
        public int outNum { get; set; }
        public string title { get; set; }
        public string type { get; set; }
        public ProgressTemplateItem[] items { get; set; }
    }

    public class ProgressTemplateItem
    {
        public string id { get; set; }
        public string displayText { get; set; }
        public string value { get; set; }

        public string senStart { get; set; }
        public string senEnd { get; set; }
        public bool selected { get; set; }
        /// <summary>
        /// Accordion templates read these sub-items, Checkbox templates use top-level items
        /// directly, and Slider uses only the first top-level item.
        /// </summary>
        public ProgressTemplateItem[] items { get; set; }
    }
}
