/*
 * Declares four model classes that have no members.
 */
namespace Update.Entry.Models
{
    public class TELBEZOModel  
    {
           
    }

    public class BIZModel
    {

    }

    public class SandGlassModel
    {

    }

    public class DrariniaConverterModel  
    {

    }
}
