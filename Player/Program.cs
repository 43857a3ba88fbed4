// The start: does Unity's part as host (see shared/PLAN.md, "The start").
static class Program { static int Main(string[] args) { return 0; } }
