/*
 * A visual state trigger that is active exactly while a chosen element is visible. Setting Target
 * subscribes to that element's Visibility changes and evaluates the state at once.
 */
using Windows.UI.Xaml;

namespace MicaForEveryone.UI.Triggers
{
    public sealed class VisibilityTrigger : StateTriggerBase
    {
        private UIElement _target;

        public UIElement Target
        {
            get => _target;
            set
            {
                _target = value;
                _target.RegisterPropertyChangedCallback(UIElement.VisibilityProperty, (sender, property) => Update());
                Update();
            }
        }

        private void Update() => SetActive(_target.Visibility == Visibility.Visible);
    }
}
