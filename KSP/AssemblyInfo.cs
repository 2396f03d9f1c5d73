using System.Runtime.InteropServices;

// App reads this Guid for its single-instance check.
[assembly: Guid("ca24b745-91e8-4a9f-8c10-e5e25cac344d")]
