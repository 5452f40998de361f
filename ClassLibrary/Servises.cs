/*
 * Declares the Servises class, which has no members of its own.
 */
using System.Data.SqlClient;

namespace ClassLibrary
{
    public class Servises
    {
    }
}
