/*
 * Lists five object subtypes valued 0 to 4; reordering changes their numbers.
 */
namespace SylaNex.Import.iTero.Model
{
  public enum ObjectSubTypes
  {
    Jaw,
    Die,
    PreTreatment_Jaw,
    EmergenceProfile_Jaw,
    ScanAbutment_Jaw,
  }
}
