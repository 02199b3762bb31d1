/*
 * Holds a file's directory, name and last write time, and builds a full path from them. Any
 * constructor or the Fullname setter can fill it. A full name given explicitly is returned
 * unchanged, and otherwise it is joined from Path and Name. Ordering by CompareTo,
 * CompareToFullname or FileItemComparer compares those full names with string.Compare.
 */
namespace EvviMex {
    using System;
    using System.Collections.Generic;

    public class FileItem : IComparable {

        public FileItem() {
            Path = string.Empty;
            Name = string.Empty;
        }
        public FileItem(string fullname) {
            Name = System.IO.Path.GetFileName(fullname);
            Path = System.IO.Path.GetDirectoryName(fullname);
            _fullname = fullname;
        }

        public FileItem(string path, string name) {
            this.Path = path;
            this.Name = name;
        }

        public FileItem(string path, string name, DateTime lastWriteTime) {
            this.Path = path;
            this.Name = name;
            this.LastWriteTime = lastWriteTime;
        }

        private DateTime _lastWriteTime;
        public DateTime LastWriteTime {
            get => _lastWriteTime;
            // Drops fractions of a second, so two times within the same second compare equal in
            // CompareSpezNameAndDate.
            set => _lastWriteTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
        }

        public string Path { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Maximum length passed to DVFile.GetAbbreviatedFilename when ToString shows the
        /// directory.
        /// </summary>
        public int AbbreviatedPathLength { get; set; } = 70;

        private string _fullname = string.Empty;
        public string Fullname {
            get {
                if (string.IsNullOrEmpty(_fullname)) {
                    if (string.IsNullOrEmpty(Path)) {
                        return Name;
                    }
                    // The separator is chosen by counting which one Path uses more; a tie goes to
                    // Path.Combine. For example, "a/b" has no backslashes and one slash, so the
                    // result is "a/b/" plus Name.
                    int n1 = StringTools.CountSearchPatternInString(Path, @"\", false);
                    int n2 = StringTools.CountSearchPatternInString(Path, "/", false);
                    if (n1 >= n2) {
                        return System.IO.Path.Combine(Path, Name);
                    } else {
                        return Path + "/" + Name;
                    }
                }

                return _fullname;
            }
            set {
                Name = System.IO.Path.GetFileName(value);
                Path = System.IO.Path.GetDirectoryName(value);
                _fullname = value;
            }
        }

        /// <summary>
        /// Shows the name first, with the directory shortened in parentheses, or only the name when
        /// there is no directory.
        /// </summary>
        public override string ToString() {
            if (string.IsNullOrEmpty(Path)) {
                return Name;
            }
            return Name + "   (" + DVFile.GetAbbreviatedFilename(Path, AbbreviatedPathLength) + ")";
        }

        /// <summary>
        /// True when both names match after lowercasing, StringTools.RemoveNumbersLeft and
        /// trimming, and both last write times match to the second.
        /// </summary>
        public bool CompareSpezNameAndDate(FileItem item2) {
            if (StringTools.RemoveNumbersLeft(Name.ToLower()).Trim() == StringTools.RemoveNumbersLeft(item2.Name.ToLower()).Trim() && (LastWriteTime == item2.LastWriteTime)) {
                return true;
            } else {
                return false;
            }
        }

        public int CompareToFullname(FileItem obj) {
            return string.Compare(this.Fullname, obj.Fullname);
        }
        public int CompareTo(object obj) {
            return string.Compare(this.Fullname, (obj as FileItem).Fullname);
        }

        /// <summary>
        /// Uses the same ordering as CompareTo, for sorting typed FileItem collections.
        /// </summary>
        public class FileItemComparer : IComparer<FileItem> {
            public int Compare(FileItem x, FileItem y) {
                return string.Compare(x.Fullname, y.Fullname);
            }
        }
    }
}
