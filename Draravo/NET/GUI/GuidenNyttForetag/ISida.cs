/*
 * Contract for a wizard page: take focus when shown, validate its input, and copy its values into
 * the shared wizard data.
 */
namespace Draravo.NET.GUI.GuidenNyttForetag
{
	internal interface ISida
	{
		void Activate();
		bool IsValid();
		void SetWizardData(NewCompanyWizardData wizardData);
	}
}
