/*
 * Output actions: print, network copy, FTP upload, DentalShare upload.
 */
namespace SylaNex
{
    public enum SylaNexAction { Print, NetworkCopying, FTPUpload, DentalShareUpload }
}
