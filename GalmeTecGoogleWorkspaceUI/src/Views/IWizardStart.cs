/*
 * Start view contract that receives its presenter and can be disabled or enabled again.
 */
namespace GalmeTec.GoogleWorkspace.UI.Views {

    public interface IWizardStart : Infrastructure.UI.IView {
        void SetPresenter(WizardStartPresenter presenter);
        void Disable();
        void Enable();
    }
}
