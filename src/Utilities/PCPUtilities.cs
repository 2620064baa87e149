using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace PresentationControlPanel.Utilities
{
    static class PCPUtilities
    {
        #region Slide Level Tag Utility Functions
        /// <summary>
        /// Determines if a particular flag exists on a particular tag on a slide
        /// </summary>
        /// <param name="aSlide">PowerPoint Slide object</param>
        /// <param name="aTag">The tag to check in</param>
        /// <param name="aFlag">The flag to check for</param>
        /// <returns>true if the flag is found, else false</returns>
        public static bool isFlagInTag(Microsoft.Office.Interop.PowerPoint.Slide aSlide, String aTag, String aFlag)
        {
            if (aSlide != null)
            {
                // A missing tag reads back as an empty string, which is why the empty check covers
                // it.
                String tagContents = aSlide.Tags[aTag];

                // Each flag is stored followed by a "|", so a tag holding "A|B|" is matched by
                // searching "|A|B|" for "|B|". Only the whole flag matches: "B" is not found in
                // "AB|".
                return (tagContents != "" && ("|" + tagContents).IndexOf("|" + aFlag + "|") >= 0);
            }
            return false;
        }
        /// <summary>
        /// Adds a new flag to a particular tag on a slide
        /// </summary>
        /// <param name="aSlide">PowerPoint Slide object</param>
        /// <param name="aTag">The tag to check in</param>
        /// <param name="aFlag">The flag to add</param>
        public static void addFlagToTag(Microsoft.Office.Interop.PowerPoint.Slide aSlide, String aTag, String aFlag)
        {
            if (aSlide != null)
            {
                if (!isFlagInTag(aSlide, aTag, aFlag))
                {
                    String currentFlags = aSlide.Tags[aTag];
                    // The trailing "|" is kept on every entry so that isFlagInTag and
                    // removeFlagFromTag can search for flag plus "|".
                    currentFlags += aFlag + "|";
                    // Adding with an existing name replaces the tag's value, so this rewrites the
                    // whole flag list.
                    aSlide.Tags.Add(aTag, currentFlags);
                }
            }
        }
        /// <summary>
        /// Subtracts an existing flag from a particular tag on a slide
        /// </summary>
        /// <param name="aSlide">PowerPoint Slide object</param>
        /// <param name="aTag">The tag to check in</param>
        /// <param name="aFlag">The flag to subtract</param>
        public static void removeFlagFromTag(Microsoft.Office.Interop.PowerPoint.Slide aSlide, String aTag, String aFlag)
        {
            if (aSlide != null)
            {
                if (isFlagInTag(aSlide, aTag, aFlag))
                {
                    String newFlags = aSlide.Tags[aTag];
                    // Only the whole flag and its "|" are removed: removing "B" from "AB|B|C|"
                    // leaves "AB|C|".
                    newFlags = ("|" + newFlags).Replace("|" + aFlag + "|", "|").Substring(1);
                    // A tag left empty is deleted rather than stored as "".
                    if (newFlags != "")
                        aSlide.Tags.Add(aTag, newFlags);
                    else
                        aSlide.Tags.Delete(aTag);
                }
            }
        }
        #endregion

        #region Presentation Level Tag Utility Functions
        /// <summary>
        /// Loads up data from a presentation tag and inserts each "|" delimited value as a separate item into the specified ArrayList
        /// </summary>
        /// <param name="aPresentation">PowerPoint Presentation object</param>
        /// <param name="aTag">The tag to read in data from</param>
        /// <param name="aList">The ArrayList to insert the loaded values into</param>
        public static void loadPresentationList(Microsoft.Office.Interop.PowerPoint.Presentation aPresentation, String aTag, ArrayList aList)
        {
            if (aPresentation != null)
            {
                String combinedValues = aPresentation.Tags[aTag];

                // Empty entries are dropped, so "a||b" loads as two items. Items are appended, and
                // anything already in aList stays.
                String[] tokens = combinedValues.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                if (tokens.Length > 0)
                {
                    foreach (String nextValue in tokens)
                    {
                        aList.Add(nextValue);
                    }
                }
            }
        }
        /// <summary>
        /// Save a set of data into a presentation level tag
        /// </summary>
        /// <param name="aPresentation">PowerPoint Presentation object</param>
        /// <param name="aTag">The name of the tag to save the data into</param>
        /// <param name="aNewList">The new list</param>
        /// <param name="anOldList">The old list (if applicable)</param>
        public static void savePresentationList(Microsoft.Office.Interop.PowerPoint.Presentation aPresentation, String aTag, ArrayList aNewList, ArrayList anOldList)
        {
            String packedData = "";

            // The tag is deleted first so that an empty new list leaves no tag behind at all.
            aPresentation.Tags.Delete(aTag);

            if (aNewList.Count > 0)
            {
                for (int i = 0; i < aNewList.Count; i++)
                {
                    // Unlike slide flags, presentation values are joined without a trailing "|":
                    // [a, b] packs to "a|b".
                    if (i > 0)
                    {
                        packedData += "|";
                    }
                    packedData += aNewList[i].ToString();

                    if (anOldList != null)
                    {
                        // Each saved value removes one matching entry from anOldList, so
                        // afterwards anOldList holds only the values that were dropped.
                        int oldIndex = anOldList.IndexOf(aNewList[i].ToString());
                        if (oldIndex >= 0)
                        {
                            anOldList.RemoveAt(oldIndex);
                        }
                    }
                }
                aPresentation.Tags.Add(aTag, packedData);
            }

        }
        #endregion

        #region Temporary File Management Functions
        /// <summary>
        /// Generates a temp file with the Temporary attribute, returns the full path of the file
        /// </summary>
        /// <returns></returns>
        public static string makeTempFile()
        {
            // An empty string is returned when creating the file or setting its attribute fails.
            string fullpath = String.Empty;

            try
            {
                // Generates an O/S temp file ( C:\User Data\Username\AppData\Local\Temp )
                fullpath = Path.GetTempFileName();
                FileInfo tempFileInfo = new FileInfo(fullpath);
                // This replaces all existing attributes with Temporary alone.
                tempFileInfo.Attributes = FileAttributes.Temporary;
            }
            catch (Exception)
            {
                fullpath = String.Empty;
            }

            return fullpath;
        }

        /// <summary>
        /// Deletes the specified temp file if it exists
        /// </summary>
        /// <param name="tempFile">The full path of the temp file</param>
        public static void deleteTempFile(string tempFile)
        {
            // Any failure to delete is ignored, so a file that is locked or missing is left
            // without error.
            try
            {
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
