/*
 * Resolves per-user paths under the roaming application data folder, and one under local
 * application data, and prepares them for use. It creates missing folder levels and applies a
 * FileExistsAction when the target file already exists. Most file-based members route through
 * GetFileName, whose product and sub-product folders come from ConfigAppDomain.GetValue, which
 * reads AppDomain data and falls back to resource strings. The members include the XML serialize
 * and deserialize wrappers, DeleteFile, RenameFile, GetFilePath and CopyFile2IsolatedStorage.
 * Overloads taking explicit product and sub-product names skip the session settings and resolve
 * through GetFullPath instead. All members are static and share no fields, and SetLibraryPaths
 * always runs RemoveFromLibraryPath before reading and writing the host's library path list.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization; 
using TelroFen.Utilities;
using TelroFen.Utilities.AppDomainUtils;
using Autodesk.Revit.UI;

namespace TelroFen.Utilities.AppDomainUtils
{
    /// <summary>
    /// Resolves per-user paths under the roaming and local application data folders. The product
    /// and sub-product folder names come from the session settings in ConfigAppDomain and fall back
    /// to the resource strings when unset.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// Says what the path helpers do when the target file already exists. None returns the
        /// existing path unchanged.
        /// </summary>
        public enum FileExistsAction
        {
            None = 0,
            /// <summary>
            /// The path helpers delete the existing file and return the same path, expecting it to
            /// be free afterwards.
            /// </summary>
            Delete = 1,
            /// <summary>
            /// Tries to delete the file. If deletion throws, an index is inserted before the
            /// extension until a free name is found, e.g. "log.txt" becomes "log1.txt", "log2.txt"
            /// and so on.
            /// </summary>
            DeleteOrAddIndex = 2,
            /// <summary>
            /// Never deletes. The first free indexed name is taken, starting at 1.
            /// </summary>
            AddIndex = 3
        }
        /// <summary>
        /// true maps to Delete and false to None. With false an existing file is left alone and its
        /// path returned, but missing folders are still created by the FileExistsAction overload.
        /// </summary>
        public static string GetFileName(string FileName, bool DeleteIfExist)
        {
            return GetFileName(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
        }
        /// <summary>
        /// Same mapping as the GetFileName bool overload, but the file is placed in the product
        /// folder rather than the product/sub-product folder.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
        {
            return GetFileNameInToolsFolder(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
        }

        /// <summary>
        /// The session value "ApplicationData_SubProductA41_HACK", when set, takes precedence over
        /// "ApplicationData_SubProductA41". The resource string applies only when neither is set.
        /// </summary>
        public static string GetApplicationDataAndToolFolder()
        {
            // Nothing is created on disk. Example: with product "P" and sub-product "S", the
            // result is the roaming root followed by "P\S".
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            string productA41 = ConfigAppDomain.GetValue("ApplicationData_ProductA41", Properties.Resources.ApplicationData_ProductA41);
            string subProductA41 = ConfigAppDomain.GetValue("ApplicationData_SubProductA41", Properties.Resources.ApplicationData_SubProductA41);
            // The value resolved so far is passed as the default, so each lookup keeps the
            // previous result when its key is unset.
            subProductA41 = ConfigAppDomain.GetValue("ApplicationData_SubProductA41_HACK", subProductA41);

            // Path.Combine discards earlier parts when a later part is rooted, so an absolute
            // session value replaces the application data root.
            string folder = Path.Combine(productA41, subProductA41);
            return Path.Combine(applicationData, folder);
        }

        /// <summary>
        /// Creates the folder unless createIfNotExist is false. The returned path is the same
        /// either way.
        /// </summary>
        public static string GetFolderInApplicationDataAndToolFolder(string folderName, bool createIfNotExist = true)
        {
            // Starts from the same product/sub-product folder that GetFileName uses, so folderName
            // ends up as a sibling of files written there.
            string folder = GetApplicationDataAndToolFolder();
            folder = Path.Combine(folder, folderName);

            // The existence check runs first, so an already present folder is left untouched.
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(folder))
                InputOutputUtilities.CreateDirectory(folder);

            return folder;
        }

        /// <summary>
        /// Uses toolName directly as the sub-product folder and ignores both sub-product session
        /// keys. Nothing is created on disk.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string toolName)
        {
            // Example: toolName "MyTool" with product "P" gives the roaming root followed by
            // "P\MyTool".
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            string productA41 = ConfigAppDomain.GetValue("ApplicationData_ProductA41", Properties.Resources.ApplicationData_ProductA41);

            string folder = Path.Combine(productA41, toolName);
            return Path.Combine(applicationData, folder);
        }
        /// <summary>
        /// Only combines paths. No session settings or resources are consulted.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string t4rName, string toolWithVersionName)
        {
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData); 
            // Both names are appended as given, so either one may contain further
            // backslash-separated levels.
            return Path.Combine(applicationData, t4rName, toolWithVersionName);
        }
        public static string GetApplicationData()
        {
            // This is the same folder that GetFileNameInToolsFolder writes into, but here it is
            // not created.
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string productA41 = ConfigAppDomain.GetValue("ApplicationData_ProductA41", Properties.Resources.ApplicationData_ProductA41);
            return Path.Combine(applicationData, productA41);
        }

        /// <summary>
        /// Builds the file path under the product/sub-product folder and creates any missing
        /// folders. Deletes or renames according to fileExistsAction, and returns the path to use.
        /// </summary>
        public static string GetFileName(string FileName, FileExistsAction fileExistsAction)
        {
            // The prepared name is used both for the main path and, further down, as the base of
            // any indexed names.
            FileName = StringUtils.PrepareFileName(FileName);

            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            string productA41 = ConfigAppDomain.GetValue("ApplicationData_ProductA41", Properties.Resources.ApplicationData_ProductA41);
            string subProductA41 = ConfigAppDomain.GetValue("ApplicationData_SubProductA41", Properties.Resources.ApplicationData_SubProductA41);
            subProductA41 = ConfigAppDomain.GetValue("ApplicationData_SubProductA41_HACK", subProductA41);

            string folder = Path.Combine(productA41, subProductA41);
            // Example: product "P", sub-product "S" and FileName "logs\a.txt" give
            // "P\S\logs\a.txt". The split below then yields the file "a.txt" and the folder
            // "P\S\logs".
            string actualFileName = Path.Combine(folder, FileName);
            

            // FileName may contain subfolders. Splitting the combined path moves them into the
            // folder part so they are created below.
            string fileName = Path.GetFileName(actualFileName);
            folder = Path.GetDirectoryName(actualFileName);

            // targetFolder is relative to the roaming root until this point. From here on every
            // path is absolute.
            string targetFolder = Path.Combine(applicationData, folder);
            if (!Directory.Exists(targetFolder))
            {
                // Creates each level in turn, because each segment is appended to the application
                // data root.
                string[] aFolders = folder.Split('\\');
                string strFolder = applicationData;
                for (int i = 0; i <= aFolders.Length - 1; i++)
                {
                    strFolder = strFolder + "\\" + aFolders[i];
                    // Levels that already exist are skipped, so only the missing tail of the chain
                    // is created.
                    if (!Directory.Exists(strFolder))
                    {
                        Directory.CreateDirectory(strFolder);
                    }
                }
            }

            // The path is built by plain concatenation. When no file exists there, this path is
            // returned whatever action was requested.
            string fullPath = targetFolder + "\\" + fileName;
            if (File.Exists(fullPath))
            {
                // None has no case, so an existing file keeps its path unchanged.
                switch (fileExistsAction)
                {
                    // Deletion goes through InputOutputUtilities.DeleteFile, and the path returned
                    // is the original one.
                    case FileExistsAction.Delete:                        
                        InputOutputUtilities.DeleteFile(fullPath); 
                    break;
                    // If File.Delete succeeds, the original path is returned. Only a failed delete
                    // leads to an indexed name.
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(fullPath); 
                        }
                        catch (Exception)
                        {
                            // The do-while always yields at least one candidate. Example:
                            // "log.txt" cannot be deleted, "log1.txt" exists and "log2.txt" does
                            // not, so "log2.txt" is returned. The undeletable file stays in place.
                            int i = 1;
                            do
                            {
                                // The index is built from the prepared FileName. If FileName
                                // carried a subfolder, only its bare name is used here, inside
                                // targetFolder.
                                string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + i + Path.GetExtension(FileName); 
                                fullPath = Path.Combine(targetFolder, fileNameSpecial);
                                i++;
                            } while (File.Exists(fullPath));
                        }
                    break;
                    case FileExistsAction.AddIndex:
                        // The loop always runs at least once because the file is known to exist.
                        // Example: with "log.txt" and "log1.txt" present, j reaches 2 and
                        // "log2.txt" is returned.
                        int j = 1;
                        while (File.Exists(fullPath))
                        {
                            string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + j + Path.GetExtension(FileName);
                            fullPath = Path.Combine(targetFolder, fileNameSpecial); 
                            j++;
                        }
                    break;
                }
            }
            // The returned path is either free or, under None, the existing file.
            return fullPath;
        }

        /// <summary>
        /// Only the Delete action is honoured here. All other actions return the existing path
        /// unchanged.
        /// </summary>
        public static string GetFileNameInUserLocal(string Folder, string FileName, FileExistsAction fileExistsAction)
        {

            // Folder is taken relative to the local application data root, not the roaming one.
            string localApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string strFolder = Path.Combine(localApplicationData, Folder);

            if (!Directory.Exists(strFolder))
            {
                // Each backslash-separated level of Folder is created in turn below the local
                // root.
                string[] aFolders = Folder.Split('\\');
                string localFolder = localApplicationData;
                for (int i = 0; i <= aFolders.Length - 1; i++)
                {
                    localFolder = localFolder + "\\" + aFolders[i];
                    if (!Directory.Exists(localFolder))
                    {
                        Directory.CreateDirectory(localFolder);
                    }
                }
            }
            // Unlike the roaming helpers, this path is joined with Path.Combine. A rooted FileName
            // therefore replaces strFolder entirely.
            string fullPath = Path.Combine(strFolder, FileName);
            if (File.Exists(fullPath))
            {
                if (fileExistsAction == FileExistsAction.Delete)
                    InputOutputUtilities.DeleteFile(fullPath);
            }
            return fullPath;
        }
        /// <summary>
        /// Creates only the directory that directly holds the file. Missing parents of Folder are
        /// not created one level at a time here.
        /// </summary>
        public static string GetFileNameInFolder(string FileName, string Folder, FileExistsAction fileExistsAction)
        {

            // Folder is used as given, as an absolute or working-directory-relative path.
            string targetFolder = Folder; 
            if (!Directory.Exists(targetFolder))
            {
                // Example: Folder "C:\out" and FileName "sub\a.txt" give "C:\out\sub". This
                // directory is created only when Folder itself was missing, so a missing "sub"
                // inside an existing Folder is not created here.
                string fileFolder = Path.GetDirectoryName(targetFolder + "\\" + FileName);
                if (!Directory.Exists(fileFolder))
                {
                    Directory.CreateDirectory(fileFolder);
                }
            }

            // The path is joined by concatenation, so a subfolder inside FileName stays part of
            // the path.
            string fullPath = targetFolder + "\\" + FileName;
            if (File.Exists(fullPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(fullPath);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(fullPath);
                        }
                        catch (Exception)
                        {
                            int i = 1;
                            do
                            {
                                // Path.GetFileNameWithoutExtension drops any subfolder. Example:
                                // FileName "sub\a.txt" yields candidates "a1.txt", "a2.txt" and so
                                // on directly in Folder, not in "sub".
                                string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + i + Path.GetExtension(FileName);
                                fullPath = Path.Combine(Folder, fileNameSpecial);
                                i++;
                            } while (File.Exists(fullPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int j = 1;
                        while (File.Exists(fullPath))
                        {
                            // Same naming as the DeleteOrAddIndex branch, so indexed files also
                            // land directly in Folder.
                            string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + j + Path.GetExtension(FileName);
                            fullPath = Path.Combine(Folder, fileNameSpecial);
                            j++;
                        }
                        break;
                }
            }
            return fullPath;
        }
        public static string GetToolNameFolder()
        {
            // Returns only the product folder name from the session or resources, not a full path.
            return ConfigAppDomain.GetValue("ApplicationData_ProductA41", Properties.Resources.ApplicationData_ProductA41);
        }
        /// <summary>
        /// Creates each backslash-separated level of FolderName below Folder. fileExistsAction is
        /// not consulted.
        /// </summary>
        public static string GetFolderNameInFolder(string FolderName, string Folder, FileExistsAction fileExistsAction)
        {
            // Example: Folder "C:\data" and FolderName "a\b" return "C:\data\a\b" after creating
            // "C:\data\a" and then "C:\data\a\b".
            string strFolder = Path.Combine(Folder, FolderName);
            if (!Directory.Exists(strFolder))
            {
                string[] aFolders = FolderName.Split('\\');
                string localFolder = Folder;
                for (int i = 0; i <= aFolders.Length - 1; i++)
                {
                    localFolder = localFolder + "\\" + aFolders[i];
                    if (!Directory.Exists(localFolder))
                    {
                        Directory.CreateDirectory(localFolder);
                    }
                }
            }
            return strFolder;
        }
        /// <summary>
        /// Places the file directly in the product folder, one level above the sub-product folder
        /// used by GetFileName.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, FileExistsAction fileExistsAction)
        {
            // Unlike GetFileName, FileName is not prepared here and the sub-product setting is not
            // read.
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            string productA41 = ConfigAppDomain.GetValue("ApplicationData_ProductA41", Properties.Resources.ApplicationData_ProductA41); 

            string folder = Path.Combine(applicationData, productA41);


            if (!Directory.Exists(folder))
            {
                // The product name is split on backslashes, so a multi-level product name is
                // created one level at a time below the roaming root.
                string[] aFolders = productA41.Split('\\');
                string strFolder = applicationData;
                for (int i = 0; i <= aFolders.Length - 1; i++)
                {
                    strFolder = strFolder + "\\" + aFolders[i];
                    if (!Directory.Exists(strFolder))
                    {
                        Directory.CreateDirectory(strFolder);
                    }
                }
            }


            // A FileName containing subfolders is appended as is, and those subfolders are not
            // created.
            string fullPath = folder + "\\" + FileName;

            if (File.Exists(fullPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(fullPath);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(fullPath);
                        }
                        catch (Exception)
                        {
                            int i = 1;
                            do
                            {
                                // Indexed names drop any subfolder of FileName and are placed
                                // directly in the product folder.
                                string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + i + Path.GetExtension(FileName);
                                fullPath = Path.Combine(folder, fileNameSpecial);
                                i++;
                            } while (File.Exists(fullPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int j = 1;
                        while (File.Exists(fullPath))
                        {
                            string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + j + Path.GetExtension(FileName);
                            fullPath = Path.Combine(folder, fileNameSpecial);
                            j++;
                        }
                        break;
                }
            }

            return fullPath;
        }

        public static void SerializeXml(object oSerializationObject, string sFileName)
        {
            // An existing file at the target is deleted before writing, so the write always starts
            // from a fresh file.
            string fileName = GetFileName(sFileName, true);
            // Serializes into the resolved path. Because GetFileName creates any missing folders,
            // the target directory exists before writing.
            TelroFen.Utilities.SerializationUtils.Serializer.SerializeXml(oSerializationObject, fileName);
        }
        /// <summary>
        /// Uses the given product and sub-product names instead of the session settings, and
        /// creates each missing folder level first.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName,string productFolder, string subProductFolder)
        {
            // Example: "P" and "S" give "P\S", which is then rooted at the roaming folder and
            // created level by level.
            string folder = Path.Combine(productFolder, subProductFolder);
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

            string sourceFolder = Path.Combine(applicationData, folder);


                if (!Directory.Exists(sourceFolder))
                {
                    string[] aFolders = folder.Split('\\');
                    string strFolder = applicationData;
                    for (int i = 0; i <= aFolders.Length - 1; i++)
                    {
                        strFolder = strFolder + "\\" + aFolders[i];
                        if (!Directory.Exists(strFolder))
                        {
                            Directory.CreateDirectory(strFolder);
                        }
                    }
                }



            // GetFullPath with Delete removes an existing file at the target before the serializer
            // writes a new one.
            string fileName = GetFullPath(sourceFolder,sFileName, ApplicationData.FileExistsAction.Delete);
            TelroFen.Utilities.SerializationUtils.Serializer.SerializeXml(oSerializationObject, fileName);
        }
        public static void DeleteFile(string sFileName)
        {
            // Resolving the path also creates the product/sub-product folders when they are
            // missing.
            InputOutputUtilities.DeleteFile(GetFileName(sFileName, true));

        }

        /// <summary>
        /// Returns null when the file does not exist. Exceptions from deserialization are not
        /// caught here.
        /// </summary>
        public static object DeserializeXml(System.Type oSerializationClass, string sFileName)
        {
            // With false an existing file is not touched. Missing folders are still created, even
            // though this only reads.
            string fileName = GetFileName(sFileName, false);
            if (File.Exists(fileName))
            {
                return TelroFen.Utilities.SerializationUtils.Serializer.DeserializeXml(oSerializationClass, fileName, false, false);
            }
            return null;
        }
        public static object DeserializeXml(System.Type oSerializationClass, string sFileName,string productFolder, string subProductFolder)
        {
            string folder = Path.Combine(productFolder, subProductFolder);
            // Uses the None action and creates no folders, so a missing folder simply leads to the
            // null return.
            string fileName = GetFullPath(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), folder),sFileName, ApplicationData.FileExistsAction.None);
            if (File.Exists(fileName))
            {
                return TelroFen.Utilities.SerializationUtils.Serializer.DeserializeXml(oSerializationClass, fileName, false, false);
            }
            return null;
        }
        
        public static string GetFilePath(string sFileName,string productFolder, string subProductFolder)
        {
            string folder = Path.Combine(productFolder, subProductFolder);
            // Returns the path whether or not the file exists, and creates nothing.
            return GetFullPath(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), folder), sFileName, ApplicationData.FileExistsAction.None);
        }
         

        public static string GetFullPath(string folder, string FileName, FileExistsAction fileExistsAction)
        {
            
            // No folders are created, so folder must already exist for a later write to succeed.
            // The FileExistsAction cases behave the same as in GetFileName.
            string fullPath = folder + "\\" + FileName;

            if (File.Exists(fullPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(fullPath);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(fullPath);
                        }
                        catch (Exception)
                        {
                            // Example: "data.xml" cannot be deleted and "data1.xml" is free, so
                            // "data1.xml" in folder is returned.
                            int i = 1;
                            do
                            {
                                string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + i + Path.GetExtension(FileName);
                                fullPath = Path.Combine(folder, fileNameSpecial);
                                i++;
                            } while (File.Exists(fullPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int j = 1;
                        while (File.Exists(fullPath))
                        {
                            string fileNameSpecial = Path.GetFileNameWithoutExtension(FileName) + j + Path.GetExtension(FileName);
                            fullPath = Path.Combine(folder, fileNameSpecial);
                            j++;
                        }
                        break;
                }
            }
            return fullPath;
        }

        /// <summary>
        /// Probes by creating and then deleting a scratch file. If the tool folder does not exist
        /// yet, the application data root is probed instead. Any exception counts as no write
        /// access.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder()
        {
            // Starts as true. Only a caught exception sets it to false.
            bool writeAllowed = true;
            string applicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Reads the resource strings directly, not the session values. When InitAppDomain has
            // set other names, this probes a different folder from the one GetFileName uses.
            string folder = Path.Combine(Properties.Resources.ApplicationData_ProductA41, Properties.Resources.ApplicationData_SubProductA41);
            string folderPath = Path.Combine(applicationData, folder);
            // FileMode.Create overwrites any existing file of this name, which is then deleted by
            // the cleanup.
            string filePath = folderPath + "\\" + "test_Permissions" + ".txt";
            if (Directory.Exists(folderPath))
            {
                try
                {
                    // Disposing the writer flushes the text, so a write failure surfaces inside
                    // the try.
                    using (FileStream file = new FileStream(filePath, FileMode.Create))
                    {
                        using (TextWriter tw = new StreamWriter(file))
                        {
                            tw.WriteLine("some text");

                        }
                    }


                    // clean up
                    File.Delete(filePath);

                }
                catch (System.UnauthorizedAccessException)
                {
                    writeAllowed = false;
                }
                catch (System.Exception)
                {
                    writeAllowed = false;
                }
            }
            else
            {
                // When the tool folder is missing, the roaming root itself is probed, because the
                // tool folder would later be created beneath it.
                filePath = applicationData + "\\" + "test_Permissions" + ".txt";
                try
                {
                    using (FileStream file = new FileStream(filePath, FileMode.Create))
                    {
                        using (TextWriter tw = new StreamWriter(file))
                        {
                            tw.WriteLine("sometext");
                        }
                    }


                    // clean up
                    File.Delete(filePath);
                }
                catch (System.UnauthorizedAccessException)
                {
                    writeAllowed = false;
                }
                catch (System.Exception)
                {
                    writeAllowed = false;
                }
            }

            return writeAllowed;
        }
        /// <summary>
        /// Returns true without probing when the folder does not exist. Only an existing folder can
        /// yield false.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
        {
            bool writeAllowed = true;
            
            // The scratch file is placed directly in folder.
            string filePath = folder + "\\" + "test_Permissions" + ".txt";
            if (Directory.Exists(folder))
            {
                try
                {
                    using (FileStream file = new FileStream(filePath, FileMode.Create))
                    {
                        using (TextWriter tw = new StreamWriter(file))
                        {
                            tw.WriteLine("some text");

                        }
                    }


                    // clean up
                    File.Delete(filePath);

                }
                catch (System.UnauthorizedAccessException)
                {
                    writeAllowed = false;
                }
                catch (System.Exception)
                {
                    writeAllowed = false;
                }
            }
             

            return writeAllowed;
        }

        /// <summary>
        /// Same as DeserializeXml, but any exception yields null, whatever catchExceptions is.
        /// </summary>
        public static object DeserializeXml(System.Type oSerializationClass, string sFileName, bool catchExceptions)
        {
            try
            {
                // Path resolution, folder creation and deserialization all sit inside the try, so
                // a failure in any of them returns null.
                string fileName = GetFileName(sFileName, false);
                if (File.Exists(fileName))
                {
                    return TelroFen.Utilities.SerializationUtils.Serializer.DeserializeXml(oSerializationClass, fileName, false, false);
                }
                return null;

            }
            catch (System.Exception)
            {

                return null;
            }
        }
        public static object DeserializeXmlFromPath(System.Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
        {

            // The path is used as given, with no folder lookup or creation, and null is returned
            // when the file does not exist.
            if (File.Exists(fullPath))
            {
                // useCanDeserializeToCheck is passed through as the serializer's last argument.
                return TelroFen.Utilities.SerializationUtils.Serializer.DeserializeXml(oSerializationClass, fullPath, false, useCanDeserializeToCheck);
            }
            return null;
        }
        public static string GetFilePath(string sFileName)
        {
            
                // Uses the None action, so an existing file is returned unchanged, but missing
                // folders are still created.
                return (GetFileName(sFileName, false));
            
        }

        /// <summary>
        /// Copies then deletes. Any failure is swallowed, which can leave both files in place or
        /// neither moved.
        /// </summary>
        public static void RenameFile(string pathOld, string pathNew)
        {
            try
            {
                // Both names resolve under the product/sub-product folder. The new name uses the
                // Delete action, so an existing target is removed before the copy.
                string fileName = GetFileName(pathOld, false);
                string fileNameRenamed = GetFileName(pathNew, true);

                // The copy must succeed before the source is deleted. If the copy throws, the
                // source is left in place.
                File.Copy(fileName, fileNameRenamed);
                File.Delete(fileName);

            }
            catch (System.Exception)
            {

            }
        }
        public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
        {
           
            // The path is used as given. Its folder is not created and no FileExistsAction is
            // applied.
            TelroFen.Utilities.SerializationUtils.Serializer.SerializeXml(oSerializationObject, fullPath);

        }
        public static string GetFolderPath(string productFolder, string subProductFolder)
        {
            string folder = Path.Combine(productFolder, subProductFolder);
            // Only combines paths, and nothing is created on disk.
            return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), folder);
        }
        public static void DeleteFileByFullPath(string fullPath)
        {
            try
            {
                // All errors from the delete are discarded, and the method returns normally either
                // way.
                File.Delete(fullPath);
                
            }
            catch (System.Exception)
            {

                
            }
        }
        /// <summary>
        /// Overwrites any existing destination file. Returns an empty string when the copy fails.
        /// </summary>
        public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
        {

            // The Delete action removes an existing destination first, so File.Copy, which here
            // does not overwrite, can succeed.
            string destinationFileNameFull = GetFileName(destinationFileName, true);

            try
            {
                // Returns the full destination path only after the copy completes.
                File.Copy(sourceFullFileName, destinationFileNameFull);
                return destinationFileNameFull; 

            }
            catch
            {
            }
           return string.Empty;
        }

        /// <summary>
        /// Earlier entries under the plain, "T4B " and "T4R " names are removed first, so only the
        /// prefixed entry is left. The library path list is written back only when it changed.
        /// </summary>
        public static void SetLibraryPaths(UIControlledApplication application, string displayName, string libraryPath)
        {
            // Runs first so that the plain, "T4B " and "T4R " entries are cleared before the new
            // entry is added.
            RemoveFromLibraryPath(application, displayName);
            // The dictionary is read again after the removal, so it reflects whatever that call
            // wrote back.
            IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
            displayName = "T4B " + displayName;
            foreach (var item in libraryPaths)
            {
                // Key comparison is exact and case-sensitive. When the value already matches, the
                // method returns without writing.
                if (item.Key.Equals(displayName))
                {
                    if (!item.Value.Equals(libraryPath))
                    {
                        // Modifies the dictionary during the foreach. This is followed immediately
                        // by return, so enumeration does not continue.
                        libraryPaths.Remove(item);
                        libraryPaths.Add(displayName, libraryPath);
                        application.ControlledApplication.SetLibraryPaths(libraryPaths);
                    }
                    return;
                }
            }
            // Reached only when no entry with the prefixed key exists, so Add does not meet a
            // duplicate key.
            libraryPaths.Add(displayName, libraryPath);
            application.ControlledApplication.SetLibraryPaths(libraryPaths);
        }

        public static void RemoveLibraryPath(UIControlledApplication application, string displayName, string libraryPath)
        {            
        }

        /// <summary>
        /// Removes the plain, "T4B " and "T4R " forms of the name. Errors from the host application
        /// are swallowed.
        /// </summary>
        public static void RemoveFromLibraryPath(UIControlledApplication application, string displayName)
        {
            try
            { 
                // Each form is checked before it is removed, so missing entries are skipped
                // without error.
                IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
                string displayName1 = "T4B " + displayName;
                bool bChanged = false;
                if (libraryPaths.ContainsKey(displayName))
                {
                    libraryPaths.Remove(displayName);
                    bChanged = true;
                }
                if (libraryPaths.ContainsKey(displayName1))
                {
                    libraryPaths.Remove(displayName1);
                    bChanged = true;
                }
                // The same variable is reused for the "T4R " form after the "T4B " form has been
                // handled.
                displayName1 = "T4R " + displayName;
                if (libraryPaths.ContainsKey(displayName1))
                {
                    libraryPaths.Remove(displayName1);
                    bChanged = true;
                }
                // Example: if only "T4R Foo" exists, that single entry is removed and the list is
                // written back once. If no form is found, nothing is written.
                if (bChanged)
                {
                    application.ControlledApplication.SetLibraryPaths(libraryPaths);
                }
            }
            catch
            {
            }
        }

    }
}
