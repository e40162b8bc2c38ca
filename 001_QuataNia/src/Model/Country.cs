namespace QuataNia.Model
{
    /// <summary>
    /// A country of the profile's picker, read from the bundled Countries.json.
    /// </summary>
    public class Country
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
