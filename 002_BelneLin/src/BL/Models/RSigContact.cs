/*
 * Describes a person who signs, with a check that the details entered look complete. Validate
 * collects every problem it finds as its own line, so an empty result means the contact passed.
 * Equality is left to the base type, while the hash mixes the base hash with the contact's own
 * fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using BelneLin.BL.Contracts;
using BelneLin.Helpers;

namespace BelneLin.BL.Models
{
    public class RSigContact : YMModelBase
    {
        public string ContactID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Title { get; set; }
        public int TitleID { get; set; }
        public bool Verified { get; set; }
        public string Validate()
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(FirstName))
            {
                sb.AppendLine("Please enter the first name of the person signing.");
            }
            else
            {
                // Rejects first names that start with a title or kinship word, or that are only
                // digits. For example, "Mrs Cohen" and "123" fail. The match is case-insensitive
                // and takes whole words only, so "Misha" passes.
                var regex = new Regex(@"^(Miss?|Mrs?|Rabbi|Reb|Morah?|Mom|Dad|Mother|Father)\b|^\d*$", RegexOptions.IgnoreCase);
                if (regex.IsMatch(FirstName))
                {
                    sb.AppendLine("Please enter the full first name of the person signing.");
                }
            }
            if (string.IsNullOrEmpty(LastName))
            {
                sb.AppendLine("Please enter the last name of the person signing.");
            }
            else if (FirstName == LastName)
            {
                sb.AppendLine("First and last name can't be the same.");
            }
            else
            {
                //  < 3 or with . and #s, white space
                var validEndingRegexPattern = @"^\d*$|\.";
                var countingRegexPattern = @"\d|\s";
                var regex = new Regex(validEndingRegexPattern);
                var countingRegex = new Regex(countingRegexPattern);
                // A last name fails when it is all digits, holds any dot, or has fewer than three
                // characters left once digits and spaces are removed. "Li" fails on length, "St.
                // John" fails on the dot, and "O Ng" passes as "ONg".
                if (regex.IsMatch(LastName) || countingRegex.Replace(LastName, "").Length < 3)
                {
                    sb.AppendLine("Please enter the full last name of the person signing.");
                }
            }
            // Email is checked only for being present, not for its form. This check and the title
            // check run even when name errors were already found.
            if (string.IsNullOrEmpty(Email))
            {
                sb.AppendLine("Please enter the email of the person signing.");
            }

            if (string.IsNullOrEmpty(Title))
            {
                sb.AppendLine("Please select the title of the person signing");
            }
            // Every check that fails adds a line, so an empty string means every check passed.
            return sb.ToString();
        }
        public override bool Equals(object obj)
        {
            // Equality is left entirely to YMModelBase.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // Starts from a fixed seed and folds in each value by multiply-add. In the default
            // unchecked context the products wrap around instead of throwing, and null strings
            // hash to 0 through the default comparer.
            var hashCode = 330106669;
            hashCode = hashCode * -1521134295 + base.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ContactID);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FirstName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LastName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Email);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Title);
            hashCode = hashCode * -1521134295 + Verified.GetHashCode();
            return hashCode;
        }
    }
}
