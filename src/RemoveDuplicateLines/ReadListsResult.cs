namespace RemoveDuplicateLines
{
    public class ReadListsResult
    {
        /// <summary>
        /// Starts as success with an empty error until set otherwise.
        /// </summary>
        public bool Success = true;
        public string err = "";
    }
}
