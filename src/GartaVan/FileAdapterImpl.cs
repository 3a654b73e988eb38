using FREngine;

namespace GartaVan
{
    // One image file for ImageSourceImpl (IFileAdapter): the whole file, without a password.
    public class FileAdapterImpl : IFileAdapter
    {
        private string fileName;

        public FileAdapterImpl(string fileName)
        {
            this.fileName = fileName;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public string GetPassword()
        {
            return "";
        }

        /// <summary>
        /// Null asks for every page of the file.
        /// </summary>
        public IntsCollection GetPagesToProcess()
        {
            return null;
        }
    }
}
