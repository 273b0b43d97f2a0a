namespace DentalConfig
{
    /// <summary>
    /// The file extensions of the meshes (and point clouds) that can be loaded.
    /// </summary>
    public static class ExtensionManager
    {
        private static readonly string[] MeshFileExtensions = { "ply", "obj", "stl", "off" };
        private static readonly string[] PointCloudFileExtensions = { "xyz", "pts", "asc" };

        /// <summary> A regular expression for the end of a file name, e.g. "\.(ply|obj|stl|off)$". </summary>
        public static string GetSupportedMeshFileExtensionsRegExp(bool withPointClouds)
        {
            var extensions = withPointClouds ? MeshFileExtensions.Concat(PointCloudFileExtensions) : MeshFileExtensions;
            return @"\.(" + string.Join("|", extensions) + ")$";
        }
    }
}
