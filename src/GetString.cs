/*
 * Error context handed down while the catalogue tables are read: it answers where the cell being
 * read lies (e.g. "Parts.html row 4, column Price"), so a bad value is reported with its place.
 */
public delegate string GetString();
