/*
 * A profile with a fixed id and a name and selection flag that views can bind to. Each setter
 * raises PropertyChanged, even when the value is unchanged.
 */
using System.ComponentModel;

namespace Fentetia.Pcee.Common
{
    /// <summary>
    /// A sound profile as the views show it.
    /// </summary>
    public class ProfileInfo : INotifyPropertyChanged
    {
        private string name;
        private bool isSelected;

        public ProfileInfo(int id)
        {
            this.Id = id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set only by the constructor, so it can serve as the profile's key.
        /// </summary>
        public int Id { get; private set; }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
