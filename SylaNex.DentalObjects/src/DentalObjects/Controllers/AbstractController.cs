/*
 * Base for controllers that register models and views and relay every model property change to all
 * registered views. All controllers share one static Mediator, assigned in the constructor,
 * through which they exchange named messages via MessageNotification. Controllers can also raise
 * their own PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SylaNex.DentalObjects.Controllers
{
    public abstract class AbstractController : INotifyPropertyChanged, IColleague
    {
        /// <summary>
        /// Views receive every change from every registered model; there is no per-model routing.
        /// </summary>
        protected internal IList<AbstractView> _registeredViews;
        protected internal IList<AbstractModel> _registeredModels;
        /// <summary>
        /// Static, so every controller in the process sees the same mediator and the same
        /// registrations.
        /// </summary>
        private static Mediator mediatorInstance = new Mediator();

        public AbstractController()
        {
            this.Mediator = mediatorInstance;
            _registeredModels = new List<AbstractModel>();
            _registeredViews = new List<AbstractView>();
        }

        public void AddModel(AbstractModel model)
        {
            _registeredModels.Add(model);
            // Subscribing here is what makes the model's changes reach the views; adding the same
            // model twice subscribes twice and doubles the notifications.
            model.PropertyChanged += new PropertyChangedEventHandler(model_PropertyChanged);
        }

        public void removeModel(AbstractModel model)
        {
            _registeredModels.Remove(model);
            // A fresh delegate still unsubscribes, because delegate equality compares target and
            // method, not instance.
            model.PropertyChanged -= new PropertyChangedEventHandler(model_PropertyChanged);
        }

        public void addView(AbstractView view)
        {
            _registeredViews.Add(view);
        }

        public void removeView(AbstractView view)
        {
            _registeredViews.Remove(view);
        }

        public Mediator Mediator { get; private set; }

        /// <summary>
        /// Passes the model as the sender, so a view can tell which model changed when several are
        /// registered.
        /// </summary>
        private void model_PropertyChanged(object o, PropertyChangedEventArgs e)
        {
            foreach (AbstractView view in _registeredViews)
            {
                view.ModelPropertyChange(o, e);
            }
        }

        /// <summary>
        /// Called by the mediator for each message this controller registered for; args is whatever
        /// the sender passed.
        /// </summary>
        public abstract void MessageNotification(string message, object args);

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
