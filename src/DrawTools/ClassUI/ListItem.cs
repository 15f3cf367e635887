/*
 * Pairs an id string with a display name; ToString returns only the name, so a list control
 * showing these objects displays the name while ID stays retrievable.
 */
namespace DrawTools.ClassUI
{
    public class ListItem //组合框实例  
    {
        private string id = string.Empty;
        private string name = string.Empty;
        public ListItem(string sid, string sname)
        {
            id = sid;
            name = sname;
        }
        public override string ToString()
        {
            return name;
        }
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
