/*
 * Holds a scan path, a project name and the mesh and texture files collected for them, and gives
 * value equality over all of it. Equals and GetHashCode use the same inputs: path, project name,
 * both list counts, and each file's full name and length in list order. So two instances listing
 * the same files in a different order are unequal. Because file length is compared, the result
 * depends on file sizes as well as names.
 */
using global::SylaNex;
using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.IO.Compression;

using global::SylaNex;

using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Linq;
using global::System.Windows;

namespace SylaNex.WebView
{

    /// <summary>
    /// A helper class that allows to load external stl files or compressed zip files.
    /// </summary>
    public class TreatmentScanData : IEquatable<TreatmentScanData>
    {
        public TreatmentScanData(string path, string projectName)
        {
            // Empty strings are rejected as well as null, both as ArgumentNullException, so Path
            // and ProjectName are never null or empty afterwards.
            if(string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if(string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentNullException("projectName");
            }
            this.Path = path;
            this.ProjectName = projectName;
            // Both lists start empty, and callers add files to them through the public getters.
            this.MeshFiles = new List<FileInfo>();
            this.TextureFiles = new List<FileInfo>();
        }


        public string Path { get; private set; }
        public string ProjectName { get; private set; }

        public List<FileInfo> MeshFiles { get; private set; }
        public List<FileInfo> TextureFiles { get; private set; }
        public bool HasFiles => this.MeshFiles.Count + this.TextureFiles.Count > 0;
        public FileInfo[] GetFiles()
        {
            // Mesh files come first, then texture files, each in list order. The array is a new
            // copy, so changing it leaves the lists untouched.
            List<FileInfo> combinedFileInfos = new List<FileInfo>();
            combinedFileInfos.AddRange(this.MeshFiles);
            combinedFileInfos.AddRange(this.TextureFiles);
            return combinedFileInfos.ToArray();
        }

        public bool Equals(TreatmentScanData other)
        {
            // Reference comparison, since the class does not overload ==.
            if(this == other) { return true; }
            if(other == null) { return false; }

            if(!this.Path.Equals(other.Path) || !this.ProjectName.Equals(other.ProjectName)) { return false; }
            // Counts are checked first so the index loops below can read both lists at the same
            // positions.
            if(this.MeshFiles.Count != other.MeshFiles.Count || this.TextureFiles.Count != other.TextureFiles.Count) { return false; }

            for(int i = 0; i < this.MeshFiles.Count; ++i)
            {
                var fileInfoA = this.MeshFiles.ElementAtOrDefault(i);
                var fileInfoB = other.MeshFiles.ElementAtOrDefault(i);

                // Null entries at the same position count as equal, but a null against a file does
                // not.
                if(fileInfoA == null && fileInfoB == null) { continue; }
                if(fileInfoA == null || fileInfoB == null) { return false; }
                if(!fileInfoA.FullName.Equals(fileInfoB.FullName)) { return false; }
                // FileInfo.Length asks the file system for the size and throws
                // FileNotFoundException when the file is missing.
                if(fileInfoA.Length != fileInfoB.Length) { return false; }
            }
            for(int i = 0; i < this.TextureFiles.Count; ++i)
            {
                var fileInfoA = this.TextureFiles.ElementAtOrDefault(i);
                var fileInfoB = other.TextureFiles.ElementAtOrDefault(i);

                if(fileInfoA == null && fileInfoB == null) { continue; }
                if(fileInfoA == null || fileInfoB == null) { return false; }
                if(!fileInfoA.FullName.Equals(fileInfoB.FullName)) { return false; }
                if(fileInfoA.Length != fileInfoB.Length) { return false; }
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if(object.ReferenceEquals(this, obj)) { return true; }
            if(obj == null) { return false; }
            // Requires an exact type match, so a subclass instance never equals a base instance
            // even with the same data.
            if(this.GetType() != obj.GetType()) { return false; }

            TreatmentScanData other = obj as TreatmentScanData;
            return this.Equals(other);
        }

        public override int GetHashCode()
        {
            // Uses the usual seed-and-multiply combine with 17 and 23. Int arithmetic wraps on
            // overflow in the default unchecked context instead of throwing.
            int returnValue = 17;

            if(!string.IsNullOrEmpty(this.Path))
            {
                returnValue = (returnValue * 23) + this.Path.GetHashCode();
            }
            if(!string.IsNullOrEmpty(this.ProjectName))
            {
                returnValue = (returnValue * 23) + this.ProjectName.GetHashCode();
            }
            returnValue = (returnValue * 23) + this.MeshFiles.Count.GetHashCode();
            returnValue = (returnValue * 23) + this.TextureFiles.Count.GetHashCode();


            for(int i = 0; i < this.MeshFiles.Count; ++i)
            {
                var fileInfo = this.MeshFiles.ElementAtOrDefault(i);
                // Null entries are skipped, which keeps the hash consistent with Equals, where
                // nulls at the same index compare equal.
                if(fileInfo == null) { continue; }
                returnValue = (returnValue * 23) + fileInfo.FullName.GetHashCode();
                returnValue = (returnValue * 23) + fileInfo.Length.GetHashCode();
            }
            for(int i = 0; i < this.TextureFiles.Count; ++i)
            {
                var fileInfo = this.TextureFiles.ElementAtOrDefault(i);
                if(fileInfo == null) { continue; }
                returnValue = (returnValue * 23) + fileInfo.FullName.GetHashCode();
                returnValue = (returnValue * 23) + fileInfo.Length.GetHashCode();
            }
            return returnValue;
        }
    }
}
