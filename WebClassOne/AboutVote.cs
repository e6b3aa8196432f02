using System.Data;

namespace WebClassOne
{
    // Buildings, owners, units, code tables and documents.
    public class AboutVote
    {
        // The owner whose login (mobile) and password match.
        public DataSet Owner_Detail(string tableName, string login, string password)
        {
            return Db.Fill(tableName, "SELECT * FROM tOwner WHERE tMobile=@login AND tPassword=@pass",
                "@login", login, "@pass", password);
        }
    }
}
