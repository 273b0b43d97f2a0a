/*
 * Origin of work parameters: local or Dentalshare.
 */
namespace SylaNex {
    public enum WorkParamsSource {
        Local, Dentalshare
    }
}
