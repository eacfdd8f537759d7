<?xml version="1.0" encoding="utf-8"?>
<!-- The cast table: one row per star of a movie, under the movie's id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <NewDataSet>
      <xsl:for-each select="movies/movie/cast/star">
        <cast>
          <id><xsl:value-of select="../../id"/></id>
          <person><xsl:value-of select="person"/></person>
          <character><xsl:value-of select="character"/></character>
        </cast>
      </xsl:for-each>
    </NewDataSet>
  </xsl:template>
</xsl:stylesheet>
