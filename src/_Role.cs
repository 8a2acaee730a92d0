/*
 * Abstract base for roles named by a full name and a short name. The namespace is derived from the
 * full name, and both names can be copied and serialized in one segment.
 */
namespace BPM
{
    public abstract class _Role : BPMObject
    {
        private string _fullName;
        private string _name;

        public string NameSpace
        {
            get
            {
                // Recomputed from FullName on every read; no namespace is stored.
                return Namespace.NamespaceFromFullPath(FullName);
            }
        }

        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Copies only the two names; this method copies no fields that subclasses add.
        /// </summary>
        public void CopyFrom( _Role role )
        {
            FullName = role.FullName;
            Name = role.Name;
        }
		public override void Write(Package pkg)
		{
			pkg.BeginSegment();
			pkg.Write(_fullName);
			pkg.Write(_name);
			pkg.EndSegment();
		}
		public override void Read(Package pkg)
		{
			Segment s = pkg.ReadSegment();
			s.Read(ref _fullName);
			s.Read(ref _name);
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
