/*
 * Sorts profiles into two observable lists by id, so views can bind built-in and custom profiles
 * separately. Add and Remove pick the list with the same id test, and enumeration yields built-in
 * profiles before custom ones.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fentetia.Pcee.Common
{
    /// <summary>
    /// The built-in and the custom profiles, each in a list of its own.
    /// </summary>
    public class ProfileCollection : IEnumerable<ProfileInfo>
    {
        public ProfileCollection()
        {
            this.BuiltInProfiles = new ObservableCollection<ProfileInfo>();
            this.CustomProfiles = new ObservableCollection<ProfileInfo>();
        }

        public ObservableCollection<ProfileInfo> BuiltInProfiles { get; private set; }

        public ObservableCollection<ProfileInfo> CustomProfiles { get; private set; }

        public void Add(ProfileInfo profile)
        {
            this.ListFor(profile.Id).Add(profile);
        }

        public void Remove(int id)
        {
            ObservableCollection<ProfileInfo> list = this.ListFor(id);
            // First throws when no profile has this id; with duplicate ids only the first match is
            // removed.
            list.Remove(list.First(p => p.Id == id));
        }

        public IEnumerator<ProfileInfo> GetEnumerator()
        {
            return this.BuiltInProfiles.Concat(this.CustomProfiles).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// The one list that a profile with this id belongs to.
        /// </summary>
        private ObservableCollection<ProfileInfo> ListFor(int id)
        {
            // Id 2 goes to BuiltInProfiles and id 3 to CustomProfiles, since only ids above 2
            // count as custom.
            return FentetiaViewModel.IsCustomProfile(id) ? this.CustomProfiles : this.BuiltInProfiles;
        }
    }
}
