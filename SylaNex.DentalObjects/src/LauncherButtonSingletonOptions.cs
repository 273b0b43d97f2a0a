/*
 * Singleton choice for launcher buttons: no, yes or per treatment.
 */
namespace SylaNex {
	public enum LauncherButtonSingletonOptions {
		No, Yes, PerTreatment
	}
}
