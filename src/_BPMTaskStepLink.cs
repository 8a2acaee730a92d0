namespace BPM
{
    public class _BPMTaskStepLink : BPMObject
    {
        /// <summary>the Task ID</summary>
        protected int _taskID = -1;
        /// <summary>the step ID of the task</summary>
        protected int _stepID = -1;
        public int TaskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }
        public int StepID
        {
            get { return _stepID; }
            set { _stepID = value; }
        }

        public _BPMTaskStepLink() { }

        /// <summary>
        /// Write the object to the package buffer.
        /// </summary>
        /// <param name="pkg">package to write to</param>
        public override void Write(Package pkg)
        {
            // Write and Read must keep the same order: task ID, then step ID, each a 4-byte int
            // inside one segment.
            pkg.BeginSegment();

            pkg.Write(_taskID);
            pkg.Write(_stepID);

            pkg.EndSegment();
        }
        /// <summary>
        /// Read the object from the package buffer.
        /// </summary>
        /// <param name="pkg">package to read from</param>
        public override void Read(Package pkg)
        {
            // A field missing from a short segment keeps its current value, which starts at -1.
            Segment segment = pkg.ReadSegment();

            segment.Read(ref _taskID);
            segment.Read(ref _stepID);
        }
    }

}
